// Stand-in for the CinemaDirector cutscene plug-in: the argument and state types its delegates and interfaces name.
namespace CinemaDirector
{
    /// <summary>
    /// Arguments of a cutscene event.
    /// </summary>
    public class CutsceneEventArgs : System.EventArgs
    {
    }

    /// <summary>
    /// Arguments of a shot event.
    /// </summary>
    public class ShotEventArgs : System.EventArgs
    {
    }

    /// <summary>
    /// A cached state to revert to.
    /// </summary>
    public class RevertInfo
    {
    }
}
