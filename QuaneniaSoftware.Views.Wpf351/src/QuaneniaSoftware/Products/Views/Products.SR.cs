using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace QuaneniaSoftware.Products.Views {
    // It is important that all enums in this file do not specify a specific 'int' value, or exceptions can be thrown when the resource is missing

    #region SRExceptionName
    /// <summary>
    /// Contains resource names in the layout "base, exception-specific".
    /// </summary>
    public enum SRName {
        /// <summary>
        /// The specified value '{0}' is in an incorrect format or outside the bounds of the expected range. Only non-negative pixel values, "auto", a percent value of available length, and star-sizing values are valid.
        /// </summary>
        [SRDescription("The specified value '{0}' is in an incorrect format or outside the bounds of the expected range. Only non-negative pixel values, \"auto\", a percent value of available length, and star-sizing values are valid.")]
        ExLengthConverterInvalidFormat,

        /// <summary>
        /// The scroll offset cannot have a value of NaN.
        /// </summary>
        [SRDescription("The scroll offset cannot have a value of NaN.")]
        ExScrollOffsetCannotBeNaN,
    }
    #endregion

}
namespace QuaneniaSoftware.Windows.Controls.Views {
    #region ArrangeAnimations
    /// <summary>
    /// Identifies the types of arrangement animations.
    /// </summary>
    [System.Flags]
    public enum ArrangeAnimations {
        /// <summary>
        /// No animations are applied.
        /// </summary>
        None = 0,

        /// <summary>
        /// Moves elements.
        /// </summary>
        Move = 0x1,

        /// <summary>
        /// Sizes elements.
        /// </summary>
        Size = 0x2,

        /// <summary>
        /// Fades elements.
        /// </summary>
        Fade = 0x4,

        /// <summary>
        /// Rotates elements.
        /// </summary>
        Rotate = 0x8,

        /// <summary>
        /// Scales elements.
        /// </summary>
        Scale = 0x10,

        /// <summary>
        /// Translates elements.
        /// </summary>
        Translate = 0x20,
    }
    #endregion

}
namespace QuaneniaSoftware.Windows.Controls.Views {
    #region ArrangeStatus
    /// <summary>
    /// Identifies the status of an animated arrangement.
    /// </summary>
    public enum ArrangeStatus {
        /// <summary>
        /// The element has not moved (the status before it is compared with its previous arrangement).
        /// </summary>
        Unchanged,

        /// <summary>
        /// The element is entering.
        /// </summary>
        Entering,

        /// <summary>
        /// The element is leaving.
        /// </summary>
        Leaving,

        /// <summary>
        /// The arrangement is updating.
        /// </summary>
        ArrangeUpdating,

        /// <summary>
        /// The layout is updating.
        /// </summary>
        LayoutUpdating,

        /// <summary>
        /// The element moved because the panel's layout settings changed.
        /// </summary>
        MovedLayout,

        /// <summary>
        /// The element moved by its own placement (its size, position or order).
        /// </summary>
        MovedManual,
    }
    #endregion

}
namespace QuaneniaSoftware.Windows.Controls.Views {
    #region IArrangeAnimation
    /// <summary>
    /// Represents an animation that is performed during an arrangement.
    /// </summary>
    public interface IArrangeAnimation {
        /// <summary>
        /// Gets the storyboard for the animation.
        /// </summary>
        /// <param name="panel">The <see cref="PanelBase"/> related to the animation.</param>
        /// <param name="element">The element to which the animation applies.</param>
        /// <param name="state">The animated arrangement state related to the animation.</param>
        System.Windows.Media.Animation.Storyboard GetStoryboard(QuaneniaSoftware.Windows.Controls.Views.Primitives.PanelBase panel, System.Windows.UIElement element, QuaneniaSoftware.Windows.Controls.Views.ArrangeState state);
    }
    #endregion

}
