namespace SimpleJSON
{
	/// <summary>
	/// Tag byte that starts a node in the binary format.
	/// </summary>
	public enum JSONBinaryTag
	{
		Array = 1
	}
}
