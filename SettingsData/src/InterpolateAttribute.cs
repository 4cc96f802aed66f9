using System;

namespace SettingsData {
    /// <summary>
    /// Marks a setting as capable or incapable of being interpolated if compatible with others.
    /// <para>
    /// Interpolation creates new objects settings data based on user-selected data. User selected
    /// settings are used as key-frames with which a sub-frame value can be interpolated.
    /// </para>
    /// <para>
    /// Use this to mark settings that should be ignored when attempting to interpolate 2 or more data settings.
    /// </para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class InterpolateAttribute : Attribute {
        /// <summary>
        /// Set only by the constructors, so the value is fixed once the attribute instance is
        /// built.
        /// </summary>
        private bool shouldInterpolate;
        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolateAttribute"/> class.
        /// </summary>
        /// <param name="shouldInterpolate">
        /// if set to <c>true</c>, then interpolation of this setting is allowed; otherwise interpolation of this
        /// setting is not permitted.
        /// </param>
        public InterpolateAttribute(bool shouldInterpolate) {
            this.shouldInterpolate = shouldInterpolate;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolateAttribute"/> class. Allowing interpolation to succeed.
        /// </summary>
        public InterpolateAttribute() {
            // A bare [Interpolate] therefore means the same as [Interpolate(true)]; a setting is
            // excluded only by passing false explicitly.
            shouldInterpolate = true;
        }
    }
}
