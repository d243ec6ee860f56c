/*
 * An attribute for inspector fields, properties, structs and classes that records the name of
 * another source field and a hide flag.
 */
using UnityEngine;
using System;

namespace dalmeTra.BlueMarbleM
{
    [AttributeUsage( AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Struct | AttributeTargets.Class, Inherited = true )]
    public class ConditionalHideInInspectorAttribute : PropertyAttribute
    {
        public bool hideInInspector;
        public string conditionalSourceField = string.Empty;

        public ConditionalHideInInspectorAttribute( string conditionalSourceField )
        {
            this.conditionalSourceField = conditionalSourceField;
            // The one-argument form leaves hideInInspector false.
            this.hideInInspector = false;
        }

        /// <summary>
        /// This form sets both the source field name and the hide flag as given.
        /// </summary>
        public ConditionalHideInInspectorAttribute( string conditionalSourceField, bool hideInInspector )
        {
            this.conditionalSourceField = conditionalSourceField;
            this.hideInInspector = hideInInspector;
        }
    }
}
