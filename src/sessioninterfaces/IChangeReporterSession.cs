using System;
using EllaVanLib;

namespace sessioninterfaces
{
    public interface  IChangeReporterSession
    {
        string Name { get;}
        eSessionProvider Provider { get; }
        string Description { get; }
        SessionStatus Status { get; set; }
        string ErrorText { get; }
        string ManagedObjectType { get; }
        DateTime DateTimeGenerated { get; }
        ProviderParameterStyle ParameterStyle { get; }
        //intended for any object useful for the provider to 
        //easily link the session to the underlying data object storage
        object ProviderInnerObject { get; set; }
    }
}
