namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Level of device lock check.
	/// </summary>
	public enum DeviceLockLevel : byte
	{
		/// <summary>
		/// No devices lock check will be performed at all.
		/// </summary>
		None = 0,

		/// <summary>
		/// 'Soft lock'.
		/// </summary>
		Soft = 1,

		/// <summary>
		/// 'Strict lock'.
		/// </summary>
		Strict = 2
	}
}
