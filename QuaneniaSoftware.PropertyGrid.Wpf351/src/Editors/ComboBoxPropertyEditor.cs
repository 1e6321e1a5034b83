namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
    /// <summary>
    /// Represents an editor for <see cref="Enum"/> values.
    /// </summary>
    public class ComboBoxPropertyEditor : PropertyEditor {

        /// <summary>
        /// Gets or sets the value template.
        /// </summary>
        /// <value>The value template.</value>
        public override System.Windows.DataTemplate ValueTemplate {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets or sets the value template key.
        /// </summary>
        /// <value>The value template key.</value>
        public override object ValueTemplateKey {
            get { return BuiltinEditors.ComboBoxValueTemplateKey; }
        }

        /// <summary>
        /// Gets or sets the value template selector.
        /// </summary>
        /// <value>The value template selector.</value>
        public override System.Windows.Controls.DataTemplateSelector ValueTemplateSelector {
            get { return null; }
            set { }
        }

    }
}
