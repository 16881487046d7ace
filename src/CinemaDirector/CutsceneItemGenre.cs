namespace CinemaDirector
{
	/// <summary>
	/// Specifies the type of a CutsceneItem.
	/// </summary>
	public enum CutsceneItemGenre
	{
		/// <summary>
		/// Specifies the CutsceneItem is an ActorItem.
		/// </summary>
		ActorItem,
		/// <summary>
		/// Specifies the CutsceneItem is an AudioClipItem.
		/// </summary>
		AudioClipItem,
		/// <summary>
		/// Specifies the CutsceneItem is a CameraShot.
		/// </summary>
		CameraShot,
		/// <summary>
		/// Specifies the CutsceneItem is a CurveClipItem.
		/// </summary>
		CurveClipItem,
		/// <summary>
		/// Specifies the CutsceneItem is a GlobalItem.
		/// </summary>
		GlobalItem,
		/// <summary>
		/// Specifies the CutsceneItem is a MecanimItem.
		/// </summary>
		MecanimItem,
		/// <summary>
		/// Specifies the CutsceneItem is a MultiActorCurveClipItem.
		/// </summary>
		MultiActorCurveClipItem,
		/// <summary>
		/// Specifies the CutsceneItem is a TransformItem.
		/// </summary>
		TransformItem,
		/// <summary>
		/// Specifies the CutsceneItem is a ComponentItem.
		/// </summary>
		ComponentItem
	}
}
