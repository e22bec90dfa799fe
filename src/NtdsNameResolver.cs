/*
 * Holds a directory-service binding handle and converts names between the FQDN 1779, canonical and
 * NT4 account formats through DsCrackNames. The handle comes from DsBind or from the caller, and
 * ReleaseHandle, Dispose and the finalizer unbind it. Each public conversion sends one name
 * through Crack. Crack uses GetNameItems to copy the native result array and free it, then
 * GetCrackedName turns a failing per-item status into an InvalidCastException. The public method
 * rethrows that exception with a formatted message.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Resources;

internal sealed partial class NtdsNameResolver : IDisposable
{
    [DllImport("ntdsapi.dll", EntryPoint = "DsCrackNames", CharSet = CharSet.Auto)]
    private static extern UInt32 DsCrackNames(IntPtr hDS, DsNameFlags flags, DsNameFormat formatOffered, DsNameFormat formatDesired, UInt32 cNames, string[] rpNames, out IntPtr ppResult);

    [DllImport("ntdsapi.dll", EntryPoint = "DsFreeNameResult", CharSet = CharSet.Auto)]
    private static extern void DsFreeNameResult(IntPtr pResult);

    [DllImport("ntdsapi.dll", EntryPoint = "DsBind", CharSet = CharSet.Auto)]
    private static extern UInt32 DsBind(string DomainController, string DnsDomainName, out IntPtr phDS);

    [DllImport("ntdsapi.dll", EntryPoint = "DsUnBind", CharSet = CharSet.Auto)]
    private static extern UInt32 DsUnBind(ref IntPtr phDS);

    #region Fields

    /// <summary>
    /// Zero means unbound. In that state ToCanonicalName falls back to syntactic-only cracking and
    /// ReleaseHandle does nothing.
    /// </summary>
    IntPtr m_Handle = IntPtr.Zero;

    #endregion

    #region Public Methods

    /// <summary>
    /// The supplied handle becomes owned by this instance and is unbound on release, dispose or
    /// finalization.
    /// </summary>
    public NtdsNameResolver(IntPtr openLevel)
    {
        m_Handle = openLevel;
    }

    public NtdsNameResolver(string DomainControllerName)
    {
        // Passes the argument as the DNS domain name, with no specific controller. A nonzero
        // DsBind result makes AssertResult throw a Win32Exception.
        NtdsNameResolver.AssertResult(DsBind(null, DomainControllerName, out m_Handle), DomainControllerName);
    }

    public void SetHandle(IntPtr pointer)
    {
        // Unbinds any current handle first, so replacing it does not leave the old binding open.
        ReleaseHandle();
        m_Handle = pointer;
    }

    /// <summary>
    /// The returned handle stays owned by this instance and is still unbound when this object is
    /// released.
    /// </summary>
    public IntPtr GetHandle()
    {
        return m_Handle;
    }

    public void ReleaseHandle()
    {
        if (IntPtr.Zero != m_Handle)
        {
            // Resetting the field to zero after unbinding makes a second call, such as Dispose
            // after ReleaseHandle, a no-op.
            DsUnBind(ref m_Handle);
        }
        else
        {
            return;
        }
        m_Handle = IntPtr.Zero;
    }

    public void Dispose()
    {
        ReleaseHandle();
        // The handle is already released, so the finalizer has no work left.
        GC.SuppressFinalize(this);
    }

    ~NtdsNameResolver()
    {
        // Exceptions are swallowed because one escaping a finalizer would end the process.
        try { Dispose(); }
        catch { }
    }

    public string ToCanonicalName(string name)
    {
        try
        {
            // Without a binding, only a purely syntactic mapping can be requested.
            DsNameFlags flags = m_Handle == IntPtr.Zero
                                    ? DsNameFlags.DS_NAME_FLAG_SYNTACTICAL_ONLY
                                    : DsNameFlags.DS_NAME_NO_FLAGS;
            return Crack(m_Handle, name, flags,
                         DsNameFormat.DS_FQDN_1779_NAME,
                         DsNameFormat.DS_CANONICAL_NAME);
        }
        catch (InvalidCastException e)
        {
            // Only InvalidCastException from a per-item status is rewrapped with the name; a
            // Win32Exception from DsCrackNames itself passes through unchanged.
            String errTxt = String.Format(ResourceAssets.Text13(), name,
                  e.Message);
            throw new InvalidCastException(errTxt);
        }
    }

    public string ToFqdnName(string name)
    {
        try
        {
            // Always sends no flags, whether or not a handle is bound.
            return Crack(m_Handle, name, DsNameFlags.DS_NAME_NO_FLAGS,
                         DsNameFormat.DS_CANONICAL_NAME,
                         DsNameFormat.DS_FQDN_1779_NAME);
        }
        catch (InvalidCastException e)
        {
            String errTxt = String.Format(ResourceAssets.Text12(), name,
                  e.Message);
            throw new InvalidCastException(errTxt);
        }
    }

    public string ToNt4AccountName(string name)
    {
        try
        {
            // Converts canonical input to the NT4 account form, with the same error wrapping as
            // the other conversions.
            return Crack(m_Handle, name, DsNameFlags.DS_NAME_NO_FLAGS,
                         DsNameFormat.DS_CANONICAL_NAME,
                         DsNameFormat.DS_NT4_ACCOUNT_NAME);
        }
        catch (InvalidCastException e)
        {
            String errTxt = String.Format(ResourceAssets.Text11(), name,
                  e.Message);
            throw new InvalidCastException(errTxt);
        }
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Mirrors the native result header: an item count followed by a pointer to a contiguous item
    /// array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct DS_NAME_RESULT
    {
        public UInt32 cItems;
        public IntPtr rItems;
    }

    /// <summary>
    /// Matches the native item layout: a status, then two string pointers that PtrToStructure
    /// copies into managed strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct NameResultItem
    {
        public NameErrorCode Status;
        public String DomainName;
        public String Name;
    }

    private static NameResultItem[] GetNameItems(IntPtr handle, DsNameFlags flags,
                                                 DsNameFormat formatOffered,
                                                 DsNameFormat formatDesired,
                                                 string[] names)
    {
        IntPtr nameResult;

        // A null array is sent with a count of 0.
        UInt32 res = DsCrackNames(
            handle, flags,
            formatOffered,
            formatDesired,
            (uint)(names == null ? 0 : names.Length),
            names, out nameResult);

        // A nonzero return from the call as a whole throws before any result is read.
        if (res != 0)
        {
            throw new Win32Exception((int)res);
        }

        try
        {
            DS_NAME_RESULT result = new DS_NAME_RESULT();

            // The count is the first 32-bit field, at offset 0.
            result.cItems = (UInt32)Marshal.ReadInt32(nameResult);

            // The offset comes from the managed layout, which includes any alignment padding after
            // the 32-bit count: 4 in a 32-bit process, 8 in a 64-bit one.
            result.rItems = Marshal.ReadIntPtr(nameResult, Marshal.OffsetOf(typeof(DS_NAME_RESULT), "rItems").ToInt32());

            IntPtr pointer = result.rItems;

            NameResultItem[] items = new NameResultItem[result.cItems];

            for (int i = 0; i < (int)result.cItems; i++)
            {
                items[i] = (NameResultItem)Marshal.PtrToStructure(pointer, typeof(NameResultItem));
                // Items are contiguous, so the pointer steps by one marshaled item size each time.
                pointer = pointer + Marshal.SizeOf(items[i]);
            }

            return items;
        }
        finally
        {
            // PtrToStructure has already copied the strings, so the native block can be freed
            // here, even when an exception occurs.
            DsFreeNameResult(nameResult);
        }
    }

    private static string Crack(IntPtr handle, string name, DsNameFlags flags,
                    DsNameFormat formatOffered,
                    DsNameFormat formatDesired)
    {
        // Null or empty input returns an empty string without calling into the native API.
        if (String.IsNullOrEmpty(name)) return String.Empty;

        string[] names = { name };

        NameResultItem[] res = GetNameItems(handle, flags, formatOffered, formatDesired, names);
        if (res == null) return String.Empty;

        // Only one name was sent, so only the first item is read.
        return GetCrackedName(res[0]);
    }

    private static string GetCrackedName(NameResultItem item)
    {
        string val = String.Empty;

        if (item.Status != NameErrorCode.DS_NAME_NO_ERROR)
        {
            // Any status other than success throws, with a message built by GetResultString.
            throw new InvalidCastException(GetResultString(item.Status));
        }

        // A successful item with no name gives an empty string.
        if (item.Name == null) return val;

        val = item.Name;

        return val;
    }

    private static void AssertResult(UInt32 res, string name)
    {
        string msg;
        // Zero means the bind succeeded.
        if (res == 0) return;

        msg = String.Format(
            "{0} error occured while binding to '{1}': {2}",
            ResourceAssets.Text03(),
            name ?? "<Null>", GetNativeErrMessage((int)res));

        throw new Win32Exception((int)res, msg);
    }

    private enum NameErrorCode
    {
        /// <summary>
        /// This item was successfully mapped to an NT4-SAM name.
        /// </summary>
        DS_NAME_NO_ERROR = 0,
        /// <summary>
        /// Encountered a generic error while attempting to determine some unexpected error condition.
        /// </summary>
        DS_NAME_ERROR_RESOLVING = 1,
        /// <summary>
        /// Could not find the name or place specified.
        /// </summary>
        DS_NAME_ERROR_NOT_FOUND = 2,
        /// <summary>
        /// Input name mapped to more than one output name
        /// </summary>
        DS_NAME_ERROR_NOT_UNIQUE = 3,
        /// <summary>
        /// Input name found, but not the associated output format. The input name is legal but does not have a mapping to the desired format.
        /// </summary>
        DS_NAME_ERROR_NO_MAPPING = 4,
        /// <summary>
        /// Unable to resolve entire name, but was able to determine which domain object resides in. Output does not include domain-joined components.
        /// </summary>
        DS_NAME_ERROR_DOMAIN_ONLY = 5,
        /// <summary>
        /// The input format is legal, but it violates some syntax rule specified by the output format specification.
        /// </summary>
        DS_NAME_ERROR_NO_SYNTACTICAL_MAPPING = 6,
        /// <summary>
        /// The name was resolved but the associated domain could not be located. This can be returned when domains are unexpectedly offline; for example, a name on the other side of a WAN link.
        /// </summary>
        DS_NAME_ERROR_TRUST_REFERRAL = 7
    }

    /// <summary>
    /// Obtains the system message text for a Win32 error code by building a Win32Exception.
    /// </summary>
    private static string GetNativeErrMessage(int error)
    {
        Win32Exception ex = new Win32Exception(error);
        return ex.Message;
    }

    private static string GetResultString(NameErrorCode status)
    {
        switch (status)
        {
            case NameErrorCode.DS_NAME_NO_ERROR:
                return String.Empty;
            default:
                // The message includes the enum member name, for example "DS_NAME_ERROR_NOT_FOUND"
                // for status 2.
                return String.Format(ResourceAssets.Text15(), status.ToString());
        }
    }
    #endregion
}
