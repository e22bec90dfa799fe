using sessioninterfaces.ComputerCollectionTypes.NetAppFileServerSource;

/// <summary>
/// Represents the NetAppConnectionType element.
/// </summary>
internal sealed class ServerSourceOption
{
   ConnectionType conn;
   string display;

   /// <summary>
   /// Represents actual API connection type value.
   /// </summary>
   public ConnectionType Value { get { return this.conn; } set { this.conn = value; } }
   /// <summary>
   /// Represents the display value.
   /// </summary>
   public string Display { get { return this.display; } set { this.display = value; } }
}
