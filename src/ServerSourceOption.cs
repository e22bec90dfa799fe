using static sessioninterfaces.ComputerCollectionTypes.NetAppFileServerSource;

/// <summary>
/// Represents the NetAppConnectionType element.
/// </summary>
internal sealed class ServerSourceOption
{
   ConnectionType conn;
   string display;

   public ServerSourceOption(ConnectionType conn, string display) { this.conn = conn; this.display = display; }

   /// <summary>
   /// Represents actual API connection type value.
   /// </summary>
   public ConnectionType Id { get { return this.conn; } set { this.conn = value; } }
   /// <summary>
   /// Represents the display value.
   /// </summary>
   public string ConnectionTypeName { get { return this.display; } set { this.display = value; } }
}
