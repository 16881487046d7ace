namespace CinemaDirector.Helpers
{
	/// <summary>
	/// Defines a class that is revertable and can be subject to undo or redo.
	/// </summary>
	internal interface IRevertable
	{
		/// <summary>
		/// Gets and sets the editor revert mode for the object.
		/// </summary>
		RevertMode EditorRevertMode { get; set; }
		/// <summary>
		/// Gets and sets the runtime revert mode for the object.
		/// </summary>
		RevertMode RuntimeRevertMode { get; set; }

		/// <summary>
		/// Caches the state of the object in memory.
		/// </summary>
		/// <returns><see cref="RevertInfo"/> objects cached from the object.</returns>
		RevertInfo[] CacheState();
	}
}
