namespace CinemaDirector
{
	/// <summary>
	/// Defines the start method for a start-able cutscene.
	/// </summary>
	public enum StartMethod
	{
		/// <summary>
		/// At Start after a script has been constructed but before it has been updated.
		/// </summary>
		OnStart = 0,

		/// <summary>
		/// On a script specified by an OnStartScriptTrigger. 
		/// </summary>
		OnTrigger = 1,

		/// <summary>
		/// Starting is determined by external objects.
		/// </summary>
		None = 2
	}
}
