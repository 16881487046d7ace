/*
 * Two delegates with the same signature, one for a shot beginning and one for it ending.
 */
namespace CinemaDirector
{
	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);
	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
