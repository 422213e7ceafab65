/*
 * Aircraft entity data that, on construction, looks up the DRAircraft row for its TypeId and
 * copies the death effect and death sound Ids from it. It exposes those Ids, the maximum hit
 * points and the defense through read-only properties.
 */
using GameFramework;
using GameFramework.DataTable;

using UnityEngine;

namespace TeltaTix
{
    [System.Serializable]
    public abstract class AircraftData : TargetableObjectData
    {
        [SerializeField]
        private int m_MaxHP = 0;

        [SerializeField]
        private int m_Defense = 0;

        [SerializeField]
        private int m_DeadEffectId = 0;

        [SerializeField]
        private int m_DeadSoundId = 0;

        public AircraftData(int entityId, int typeId, CampType camp)
            : base(entityId, typeId, camp)
        {
            // TypeId is already set by the base constructor, which runs first.
            IDataTable<DRAircraft> dtAircraft = GameEntry.DataTable.GetDataTable<DRAircraft>();
            DRAircraft drAircraft = dtAircraft.GetDataRow(TypeId);
            // With no row for this TypeId the constructor returns early, so both Ids stay 0 and HP
            // is not assigned here.
            if (drAircraft == null)
            {
                return;
            }

            m_DeadEffectId = drAircraft.DeadEffectId;
            m_DeadSoundId = drAircraft.DeadSoundId;

            // HP starts at m_MaxHP, the same value MaxHP returns.
            HP = m_MaxHP;
        }

        public override int MaxHP
        {
            get
            {
                return m_MaxHP;
            }
        }

        public int Defense
        {
            get
            {
                return m_Defense;
            }
        }

        public int DeadEffectId
        {
            get
            {
                return m_DeadEffectId;
            }
        }

        public int DeadSoundId
        {
            get
            {
                return m_DeadSoundId;
            }
        }

        private void RefreshData()
        {
            m_MaxHP = 0;
            m_Defense = 0;
            if (HP > m_MaxHP)
            {
                HP = m_MaxHP;
            }
        }
    }
}
