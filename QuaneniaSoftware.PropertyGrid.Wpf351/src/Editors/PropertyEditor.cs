namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
    /// <summary>
    /// Encapsulates the information about an editor for properties.
    /// </summary>
    public class PropertyEditor {
        
        private QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection nameStyles;
        private System.Windows.DataTemplate nameTemplate;
        private object nameTemplateKey;
        private System.Windows.Controls.DataTemplateSelector nameTemplateSelector;
        private string propertyName;
        private System.Type propertyType;
        private QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection valueStyles;
        private System.Windows.DataTemplate valueTemplate;
        private object valueTemplateKey;
        private System.Windows.Controls.DataTemplateSelector valueTemplateSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditor"/> class.
        /// </summary>
        public PropertyEditor() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditor"/> class.
        /// </summary>
        public PropertyEditor(string propertyName, System.Windows.ResourceKey valueTemplateKey)
            : this(propertyName, null, valueTemplateKey, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditor"/> class.
        /// </summary>
        public PropertyEditor(System.Type propertyType, System.Windows.ResourceKey valueTemplateKey)
            : this(null, propertyType, valueTemplateKey, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditor"/> class.
        /// </summary>
        public PropertyEditor(string propertyName, System.Type propertyType, System.Windows.ResourceKey valueTemplateKey)
            : this(propertyName, propertyType, valueTemplateKey, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyEditor"/> class.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PropertyEditor(string propertyName, System.Type propertyType, System.Windows.ResourceKey valueTemplateKey, System.Windows.ResourceKey nameTemplateKey) {
            this.PropertyName = propertyName;
            this.PropertyType = propertyType;
            this.ValueTemplateKey = valueTemplateKey;
            this.NameTemplateKey = nameTemplateKey;
        }

        /// <summary>
        /// Returns the match order for the specified target <see cref="PropertyEditor"/>.
        /// </summary>
        /// <param name="target">The target <see cref="PropertyEditor"/>.</param>
        /// <returns>
        /// The priority of the match.  Lower values are higher priority.
        /// A value of <c>int.MaxValue</c> indicates no match.
        /// </returns>
        public int GetMatchOrder(PropertyEditor target) {
            if (target == null)
                return int.MaxValue;
            return this.GetMatchOrder(target.PropertyName, target.PropertyType, int.MaxValue);
        }

        /// <summary>
        /// Returns the match order for the specified name and type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <returns>
        /// The priority of the match.  Lower values are higher priority.
        /// A value of <c>int.MaxValue</c> indicates no match.
        /// </returns>
        public int GetMatchOrder(string name, System.Type type) {

            return this.GetMatchOrder(name, type, int.MaxValue);

        }

        /// <summary>
        /// Returns the match order for the specified name and type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="currentMatchOrder">The current match order.</param>
        /// <returns>
        /// The priority of the match.  Lower values are higher priority.
        /// A value of <c>int.MaxValue</c> indicates no match.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public virtual int GetMatchOrder(string name, System.Type type, int currentMatchOrder) {

            if ((this.PropertyName != null) && (this.PropertyType != null)) {
                // Check for a match on name and type
                if ((currentMatchOrder < 0) || (this.PropertyName != name))
                    return int.MaxValue;
                if (this.PropertyType == type)
                    return 0;
                if (type == null)
                    return int.MaxValue;

                // Check for the type being more specialized than the property type
                if (type.IsSubclassOf(this.PropertyType))
                    return 1;
                if (!this.PropertyType.IsInterface)
                    return int.MaxValue;

                // Check for the type implementing the property type
                if (this.PropertyType.IsAssignableFrom(type))
                    return 2;

                // Check for a matching generic interface type definition
                if ((!this.PropertyType.IsGenericType) || (!this.PropertyType.ContainsGenericParameters))
                    return int.MaxValue;
                System.Type genericPropertyType = this.PropertyType.GetGenericTypeDefinition();
                if ((type.IsInterface) && (type.IsGenericType) && (type.GetGenericTypeDefinition() == genericPropertyType))
                    return 3;

                // Loop through all implemented interfaces looking for a matching generic type definition
                System.Type[] listInterfaces = type.GetInterfaces();
                for (int index = 0; index < listInterfaces.Length; index++) {
                    System.Type interfaceType = listInterfaces[index];
                    if ((interfaceType.IsGenericType) && (interfaceType.GetGenericTypeDefinition() == genericPropertyType))
                        return 4;
                }

                // Nothing found
                return int.MaxValue;
            }
            else if (this.PropertyName != null) {
                // Check for a match on name only
                if ((currentMatchOrder < 100) || (this.PropertyName != name))
                    return int.MaxValue;
                return 100;
            }
            else {
                // Neither a name nor a type is specified
                if (this.PropertyType == null)
                    return 300;

                // Check for a match on type only
                if (currentMatchOrder < 200)
                    return int.MaxValue;
                if (this.PropertyType == type)
                    return 200;
                if (type == null)
                    return int.MaxValue;

                // Check for the type being more specialized than the property type
                if (type.IsSubclassOf(this.PropertyType))
                    return 201;
                if (!this.PropertyType.IsInterface)
                    return int.MaxValue;

                // Check for the type implementing the property type
                if (this.PropertyType.IsAssignableFrom(type))
                    return 202;

                // Check for a matching generic interface type definition
                if ((!this.PropertyType.IsGenericType) || (!this.PropertyType.ContainsGenericParameters))
                    return int.MaxValue;
                System.Type genericPropertyType = this.PropertyType.GetGenericTypeDefinition();
                if ((type.IsInterface) && (type.IsGenericType) && (type.GetGenericTypeDefinition() == genericPropertyType))
                    return 203;

                // Loop through all implemented interfaces looking for a matching generic type definition
                System.Type[] listInterfaces = type.GetInterfaces();
                for (int index = 0; index < listInterfaces.Length; index++) {
                    System.Type interfaceType = listInterfaces[index];
                    if ((interfaceType.IsGenericType) && (interfaceType.GetGenericTypeDefinition() == genericPropertyType))
                        return 204;
                }

                // Nothing found
                return int.MaxValue;
            }

        }

        /// <summary>
        /// Gets a value indicating whether the information used to initialize this <see cref="PropertyEditor"/> is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid {
            get {
                if ((this.PropertyName == null) && (this.PropertyType == null))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        /// <value>The property name.</value>
        public string PropertyName {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        /// <summary>
        /// Gets or sets the type of the property.
        /// </summary>
        /// <value>The type of the property.</value>
        public System.Type PropertyType {
            get { return this.propertyType; }
            set { this.propertyType = value; }
        }

		/// <summary>
		/// Gets the name styles.
		/// </summary>
		/// <returns>The name styles.</returns>
		public virtual QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection NameStyles {
			get {
				if (this.nameStyles == null)
					this.nameStyles = new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection();
				return this.nameStyles;
			}
		}

		/// <summary>
		/// Gets or sets the name template.
		/// </summary>
		/// <value>The name template.</value>
		public virtual System.Windows.DataTemplate NameTemplate {
			get { return this.nameTemplate; }
			set { this.nameTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the name template key.
		/// </summary>
		/// <value>The name template key.</value>
		public virtual object NameTemplateKey {
			get { return this.nameTemplateKey; }
			set { this.nameTemplateKey = value; }
		}

		/// <summary>
		/// Gets or sets the name template selector.
		/// </summary>
		/// <value>The name template selector.</value>
		public virtual System.Windows.Controls.DataTemplateSelector NameTemplateSelector {
			get { return this.nameTemplateSelector; }
			set { this.nameTemplateSelector = value; }
		}

		/// <summary>
		/// Gets the value styles.
		/// </summary>
		/// <returns>The value styles.</returns>
		public virtual QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection ValueStyles {
			get {
				if (this.valueStyles == null)
					this.valueStyles = new QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyEditorStyleCollection();
				return this.valueStyles;
			}
		}

		/// <summary>
		/// Gets or sets the value template.
		/// </summary>
		/// <value>The value template.</value>
		public virtual System.Windows.DataTemplate ValueTemplate {
			get { return this.valueTemplate; }
			set { this.valueTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the value template key.
		/// </summary>
		/// <value>The value template key.</value>
		public virtual object ValueTemplateKey {
			get { return this.valueTemplateKey; }
			set { this.valueTemplateKey = value; }
		}

		/// <summary>
		/// Gets or sets the value template selector.
		/// </summary>
		/// <value>The value template selector.</value>
		public virtual System.Windows.Controls.DataTemplateSelector ValueTemplateSelector {
			get { return this.valueTemplateSelector; }
			set { this.valueTemplateSelector = value; }
		}

    }
}
