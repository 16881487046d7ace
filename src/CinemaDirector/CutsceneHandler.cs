/*
 * Event signature for cutscene notifications, carrying the sender and a CutsceneEventArgs.
 */
namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
