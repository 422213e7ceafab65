/*
 * Survival game mode that adds a one-second timer on top of the base game update.
 */
namespace TeltaTix
{
    public class SurvivalGame : GameBase
    {
        public override GameMode GameMode
        {
            get
            {
                return GameMode.Survival;
            }
        }
        private float m_ElapseSeconds = 0f;

        public override void Update(float elapseSeconds, float realElapseSeconds)
        {

            base.Update(elapseSeconds, realElapseSeconds);
            m_ElapseSeconds += elapseSeconds;
            // Reaching one second resets the counter to zero, dropping any excess, and looks up
            // the asteroid data table.
            if (m_ElapseSeconds >= 1f)
            {
                m_ElapseSeconds = 0f;
                var dtAsteroid = GameEntry.DataTable.GetDataTable<DRAsteroid>();

            }
        }

    }
}
