/*
 * Base component that picks one variant object, such as a texture, from a table keyed by condition
 * objects. Subclasses fill the table with Add, report the condition that applies now through
 * CurrentCondition, and implement Apply. Setup looks that condition up, stores the match in
 * current and calls Apply. Keys are compared with the dictionary's default equality, which for a
 * condition class that does not override Equals means the same instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    [DisallowMultipleComponent]
    public abstract class AssetVariant : MonoBehaviour
    {
        protected IVariantObject current;

        protected Dictionary<IVariantCondition, IVariantObject> assetVariants = new Dictionary<IVariantCondition, IVariantObject>();

        abstract protected void Apply();
        abstract protected IVariantCondition CurrentCondition { get; }

        public void Setup<ConditionClass, VariantClass>() where ConditionClass : IVariantCondition where VariantClass : IVariantObject
        {
            // A null CurrentCondition is skipped, because Dictionary.TryGetValue throws
            // ArgumentNullException for a null key.
            IVariantCondition condition = CurrentCondition;
            if (condition == null) return;
            // The cast throws if CurrentCondition is not a ConditionClass; when nothing is stored
            // under the condition, current keeps its previous value and Apply is not called.
            VariantClass variantClass = Get<ConditionClass, VariantClass>((ConditionClass)condition);
            if (variantClass == null) return;
            current = variantClass;

            Apply();
        }

        /// <summary>
        /// A null condition throws ArgumentNullException, since TryGetValue rejects null keys; an
        /// absent key returns null.
        /// </summary>
        public IVariantObject Get(IVariantCondition condition)
        {
            IVariantObject result;

            if (assetVariants.TryGetValue(condition, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns default(VariantClass), which is null for class types, when the key is absent;
        /// the cast throws if the stored object is of another type.
        /// </summary>
        public VariantClass Get<ConditionClass, VariantClass>(ConditionClass condition) where ConditionClass : IVariantCondition where VariantClass : IVariantObject
        {
            IVariantObject result;

            if (assetVariants.TryGetValue(condition, out result))
            {
                return (VariantClass)result;
            }

            return default(VariantClass);
        }

        public IVariantObject Current { get { return current; } }
        /// <summary>
        /// Both arrays are null rather than empty when the table has no entries, so callers must
        /// check for null.
        /// </summary>
        public IVariantCondition[] Conditions { get { return assetVariants != null && assetVariants.Count > 0 ? assetVariants.Keys.ToArray() : null; } }
        public IVariantObject[] AssetVariants { get { return assetVariants != null && assetVariants.Count > 0 ? assetVariants.Values.ToArray() : null; } }
        public int Count { get { return assetVariants != null ? assetVariants.Count : 0; } }

        /// <summary>
        /// Returns false for a null condition or variant, and for an existing key unless
        /// replacePreContaied is true, in which case the stored variant is overwritten. Because
        /// null variants are never stored, a non-null Get result means the key is present.
        /// </summary>
        protected bool Add(IVariantCondition condition, IVariantObject variant, bool replacePreContaied = false)
        {
            if (condition == null) return false;
            if (variant == null) return false;

            IVariantObject check = Get(condition);
            if (check != null)
            {
                if(replacePreContaied)
                {
                    assetVariants[condition] = variant;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                assetVariants.Add(condition, variant);
            }

            return true;
        }

        protected bool Remove(IVariantCondition condition)
        {
            if (condition == null) return false;
            return assetVariants.Remove(condition);
        }

        protected void Clear()
        {
            assetVariants.Clear();
        }
    }
}
