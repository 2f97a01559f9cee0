/// <summary>
/// Enum with two values that have explicit codes: Connection is 0 and ModifyNode is 1.
/// </summary>
public enum ConnectionType {
	Connection = 0,
	ModifyNode = 1
}
