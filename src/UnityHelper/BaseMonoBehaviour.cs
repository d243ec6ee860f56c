/*
 * Base MonoBehaviour that lazily caches its Transform and GameObject and adds wrappers for
 * parenting, activation and enabling. It also holds a termination flag shared across the process,
 * which only subclasses can set. Recycle hands the whole GameObject to a Recycle extension with a
 * zero argument.
 */
using UnityEngine;

namespace UnityHelper
{
    public abstract class BaseMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Static, so one flag is shared by every subclass instance.
        /// </summary>
        private static bool isApplicationTerminating = false;
        public static bool IsApplicationTerminating { get { return isApplicationTerminating; } protected set { isApplicationTerminating = value; } }

        Transform cachedTransform;
        /// <summary>
        /// Transform CachedTransform.
        /// </summary>
        public Transform CachedTransform
        {
            get
            {
                // The first access stores this.transform, and later accesses reuse it.
                if (cachedTransform == null)
                {
                    cachedTransform = this.transform;
                }

                return cachedTransform;
            }
        }

        GameObject cachedGameObject;
        /// <summary>
        /// GameObject CachedGameObject.
        /// </summary>
        public GameObject CachedGameObject
        {
            get
            {
                if (cachedGameObject == null)
                {
                    cachedGameObject = this.gameObject;
                }

                return cachedGameObject;
            }
        }

        public Transform Parent
        {
            get
            {
                return this.CachedTransform.parent;
            }
            set
            {
                // The one-argument SetParent keeps the world position, so the local values change
                // to compensate.
                this.CachedTransform.SetParent(value);
            }
        }

        /// <summary>
        /// Switches the whole GameObject and its children, unlike Enabled, which toggles only this
        /// component.
        /// </summary>
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        public void Recycle()
        {
            this.gameObject.Recycle(0f);
        }
    }
}
