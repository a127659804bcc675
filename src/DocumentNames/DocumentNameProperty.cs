namespace DocumentNames
{
    using System;
    using gzw;
    using pxsC;

    /// <summary>
    /// Defines the name of the document.
    /// </summary>
    public class DocumentNameProperty : gxsT
    {
        private string name;
        private Guid propertyNameId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentNameProperty"/> class.
        /// </summary>
        /// <param name="compiler">The compiler.</param>
        /// <param name="name">The name.</param>
        /// <param name="propertyNameId">The property name id.</param>
        public DocumentNameProperty(qzn compiler, string name, Guid propertyNameId)
            : base(compiler)
        {
            this.Name = name;
            this.PropertyNameId = propertyNameId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentNameProperty"/> class.
        /// </summary>
        /// <param name="compiler">The compiler.</param>
        /// <param name="reference">The reference.</param>
        public DocumentNameProperty(qzn compiler, Guid reference)
            : base(compiler, reference)
        {
        }

        /// <summary>
        /// Gets or sets the name of this document.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the property name id.
        /// </summary>
        public Guid PropertyNameId
        {
            get
            {
                return this.propertyNameId;
            }

            set
            {
                this.propertyNameId = value;
            }
        }

        /// <inheritdoc/>
        public override string TypeName
        {
            get
            {
                return "DocumentName";
            }
        }
    }
}
