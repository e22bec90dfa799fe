/*
 * Shared enumerations for license kinds, directory open modes, folder kinds, encryption
 * algorithms, file-exists handling, name formatting, sub-products and provider initialization
 * results.
 */
namespace sessioninterfaces
{
    /// <summary>
    /// Values are not sequential: UnLicensed is 0 and the last two are 99 and 100, so stored
    /// numbers map by value, not by position.
    /// </summary>
    public enum LicenseType
    { 
        Free = 1,
        Commercial = 2,
        Enterprise = 3,
        UnLicensed = 0,
        OldGeneration = 99,
        Canceled = 100
    }
    
    
    public enum DirectoryMode
    { 
        Open = 0,
        OpenOrCreate = 1
    }
    
    public enum EllaVanFolders
    { 
     OmitLists = 0,   
     Rules     = 1,
     Data      = 2,       
     Provider  = 3
    }

    public enum EllaVanEncryptionAlgorithmTypes
    {
        Base64 = 1,
        Rijndael = 2,
        TripleDES = 3
    }

    public enum EllaVanFileExistsOptions
    { 
        Overwrite = 0,
        DoNotOverwrite = 1,
        /// <summary>
        /// Merge has no explicit value, so it takes the next number after DoNotOverwrite, which is
        /// 2.
        /// </summary>
        Merge
    }

    public enum NameFormat
    { 
        TitleCase = 0,
        Regular = 1
    }

    public enum ELMSubProducts
    { 
        spNLR = 71
    }

    /// <summary>
    /// Result codes for a session provider's initialization, read through
    /// IChangeReporterSessionProvider.Status.
    /// </summary>
    public enum ProviderInitStatus
    {
        psSuccess = 0,
        psError = 1,
        psWarning = 2
    }
 
}
