/*
 * Base of the framework demo's game modes: a mode names itself and is updated each frame.
 */
namespace TeltaTix
{
    public abstract class GameBase
    {
        public abstract GameMode GameMode
        {
            get;
        }

        public virtual void Update(float elapseSeconds, float realElapseSeconds)
        {
        }
    }
}
