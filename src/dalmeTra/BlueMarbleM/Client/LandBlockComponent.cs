/*
 * Base for MonoBehaviour add-ons that sit on the same GameObject as a CBlock, which
 * RequireComponent guarantees. Create is the factory. For NoticeFx it returns an existing
 * LandBlockComponentNoticeFx, or adds one and sets its LandBlock. It returns null for any other
 * type. Start calls Initialize once, unless the initialized flag is already true.
 */
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    [RequireComponent(typeof(CBlock))]
    public abstract class LandBlockComponent
        : MonoBehaviour, ILandBlockComponent
    {
        public enum eType
        {
            /// <summary>
            /// Invalid is the zero default, and Create returns null for it.
            /// </summary>
            Invalid = 0,
            NoticeFx = 1,
        }

        #region Fields

        protected eType componentType;
        protected CBlock landBlock;
        protected bool initialized = false;

        #endregion

        #region Implementation of ILandBlockComponent

        public abstract void Initialize();

        #region Properties

        public abstract eType ComponentType { get; }

        #endregion

        #endregion

        protected LandBlockComponent()
        {}

        public static ILandBlockComponent Create(eType componentType, CBlock landBlock)
        {
            switch (componentType)
            {
                case eType.NoticeFx:
                    {
                        var component = landBlock.gameObject.GetComponent<LandBlockComponentNoticeFx>();
                        if (component == null)
                        {
                            var newComponent = landBlock.gameObject.AddComponent<LandBlockComponentNoticeFx>();
                            // Only a newly added component gets LandBlock set here. An existing
                            // one keeps its current value.
                            newComponent.LandBlock = landBlock;
                            component = newComponent;
                        }
                        return component;
                    }
            }

            return null;
        }

        #region Properties

        public CBlock LandBlock
        {
            get
            {
                return this.landBlock;
            }

            private set
            {
                this.landBlock = value;
            }
        }

        public bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }

        #endregion

        #region Unity Messages
        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        protected virtual void Awake()
        {}

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        protected virtual void Start()
        {
            // A component whose initialized flag is already true is not initialised again here.
            if (this.initialized == false)
                this.Initialize();
        }
        #endregion
    }
}
