namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
    /// <summary>
    /// Represents a <see cref="PropertyEditor"/> collection.
    /// </summary>
    public class PropertyEditorCollection : QuaneniaSoftware.Windows.DeferrableObservableCollection<PropertyEditor> {

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditorCollection"/> class.
        /// </summary>
        public PropertyEditorCollection() {
        }

        /// <summary>
        /// Performs removal of editors matching the specified name and type.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <param name="type">The type to match.</param>
        private void InternalRemove(string name, System.Type type) {
            
            for (int index = this.Count - 1; index >= 0; index--) {
                PropertyEditor editor = this[index];
                if (editor != null) {
                    if (((name == null) || (editor.PropertyName == name)) &&
                        ((type == null) || (editor.PropertyType == type)))
                        this.RemoveAt(index);
                }
            }

        }

        /// <summary>
        /// Gets a name editor for the specified name and type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <returns>The appropriate name editor.</returns>
        public PropertyEditor GetNameEditor(string name, System.Type type) {

            // Find the last editor with the least match order
            PropertyEditor match = null;
            int currentMatchOrder = int.MaxValue;
            foreach (PropertyEditor testEditor in this) {
                if ((testEditor != null) && ((testEditor.NameTemplateKey != null) || (testEditor.NameTemplate != null) || (testEditor.NameTemplateSelector != null))) {
                    int testMatchOrder = testEditor.GetMatchOrder(name, type, currentMatchOrder);
                    if ((testMatchOrder <= currentMatchOrder) && (testMatchOrder < int.MaxValue)) {
                        currentMatchOrder = testMatchOrder;
                        match = testEditor;
                    }
                }
            }

            return match;
        }

        /// <summary>
        /// Gets a value editor for the specified name and type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <returns>The appropriate value editor.</returns>
        public PropertyEditor GetValueEditor(string name, System.Type type) {
            
            // Find the last editor with the least match order
            PropertyEditor match = null;
            int currentMatchOrder = int.MaxValue;
            foreach (PropertyEditor testEditor in this) {
                if ((testEditor != null) && ((testEditor.ValueTemplateKey != null) || (testEditor.ValueTemplate != null) || (testEditor.ValueTemplateSelector != null))) {
                    int testMatchOrder = testEditor.GetMatchOrder(name, type, currentMatchOrder);
                    if ((testMatchOrder <= currentMatchOrder) && (testMatchOrder < int.MaxValue)) {
                        currentMatchOrder = testMatchOrder;
                        match = testEditor;
                    }
                }
            }

            return match;
        }

        /// <summary>
        /// Removes editors matching the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.</exception>
        public void Remove(string name) {
            if (name == null)
                throw new System.ArgumentNullException("name");
            this.InternalRemove(name, null);
        }
        
        /// <summary>
        /// Removes editors matching the specified type.
        /// </summary>
        /// <param name="type">The type to match.</param>
        /// <exception cref="ArgumentNullException"><paramref name="type"/> is <c>null</c>.</exception>
        public void Remove(System.Type type) {
            if (type == null)
                throw new System.ArgumentNullException("type");
            this.InternalRemove(null, type);
        }

        /// <summary>
        /// Removes editors matching the specified name and type.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <param name="type">The type  to match.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="name"/> is <c>null</c>.</para>
        /// <para>-Or-</para>
        /// <para><paramref name="type"/> is <c>null</c>.</para>
        /// </exception>
        public void Remove(string name, System.Type type) {
            if (name == null)
                throw new System.ArgumentNullException("name");
            if (type == null)
                throw new System.ArgumentNullException("type");
            this.InternalRemove(name, type);
        }

    }
}
