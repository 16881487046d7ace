namespace CinemaDirector
{
	/// <summary>
	/// Defines the possible playback modes that any CutsceneItem can have.
	/// </summary>
	public enum PlaybackMode
	{
		/// <summary>
		/// Disables simulation of the CutsceneItem at editor- and runtime.
		/// </summary>
		Disabled = 0,

		/// <summary>
		/// Enables simulation of the CutsceneItem during runtime.
		/// </summary>
		Runtime = 1,

		/// <summary>
		/// Enables simulation of the CutsceneItem during editor-time, but only on cutscene update or pause.
		/// </summary>
		EditMode = 2,

		/// <summary>
		/// Enables simulation of the CutsceneItem during editor- and runtime.
		/// </summary>
		RuntimeAndEdit = 3,
	}
}
