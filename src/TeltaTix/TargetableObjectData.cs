/*
 * Data of a framework-demo entity that can be hit: its entity and type ids, its camp and hit points.
 */
using System;
using UnityEngine;

namespace TeltaTix
{
    /// <summary>
    /// Unity serializes this class, and the [SerializeField] private fields with it, so the values
    /// show and persist although the fields have no public setters.
    /// </summary>
    [Serializable]
    public abstract class TargetableObjectData
    {
        [SerializeField]
        private int m_Id = 0;

        [SerializeField]
        private int m_TypeId = 0;

        [SerializeField]
        private CampType m_Camp = CampType.Unknown;

        /// <summary>
        /// The constructor leaves this at 0, so a subclass or caller must set HP, for example to
        /// MaxHP, before the entity counts as alive.
        /// </summary>
        [SerializeField]
        private int m_HP = 0;

        /// <summary>
        /// Id, TypeId and Camp are set only here; their properties have getters alone, so they stay
        /// fixed for the object's life.
        /// </summary>
        public TargetableObjectData(int entityId, int typeId, CampType camp)
        {
            m_Id = entityId;
            m_TypeId = typeId;
            m_Camp = camp;
        }

        public int Id
        {
            get { return m_Id; }
        }

        public int TypeId
        {
            get { return m_TypeId; }
        }

        public CampType Camp
        {
            get { return m_Camp; }
        }

        public int HP
        {
            get { return m_HP; }
            set { m_HP = value; }
        }

        /// <summary>
        /// Each subclass gives its own maximum. HP's setter does not clamp against it, so callers
        /// keep HP within 0..MaxHP themselves.
        /// </summary>
        public abstract int MaxHP
        {
            get;
        }
    }
}
