/// <summary>
/// Mutable value type holding four unsigned 32-bit fields named A, B, C and D.
/// </summary>
internal struct ABCDStruct {
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
