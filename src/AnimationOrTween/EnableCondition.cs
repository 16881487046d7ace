namespace AnimationOrTween
{
	/// <summary>
	/// Enable rule; DoNothing is 0 and is therefore the default.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
