namespace Documents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Platform;
    using DocumentNames;
    using gzw;
    using pxsC;

    /// <summary>
    /// Defines the pages collection property of a document.
    /// </summary>
    public class DocumentProperty : gxsT
    {
        private DocumentDataType documentType;

        private DocumentNameProperty documentName;
        private string documentXml;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentProperty"/> class.
        /// </summary>
        /// <param name="compiler">The compiler.</param>
        /// <param name="name">The name.</param>
        /// <param name="dataType">The data type.</param>
        public DocumentProperty(qzn compiler, string name, DocumentDataType dataType)
            : base(compiler)
        {
            this.SetDocumentName(new DocumentNameProperty(compiler, name, Guid.Empty));
            this.Type = dataType;
            this.SetXml(string.Empty);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentProperty"/> class.
        /// </summary>
        /// <param name="compiler">The compiler.</param>
        /// <param name="reference">The reference.</param>
        public DocumentProperty(qzn compiler, Guid reference)
            : base(compiler, reference)
        {
        }

        /// <summary>
        /// Gets the type of this document.
        /// </summary>
        public DocumentDataType Type
        {
            get
            {
                return this.documentType;
            }

            private set
            {
                this.documentType = value;
            }
        }

        /// <summary>
        /// Gets the name of this document.
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetDocumentName().Name;
            }
        }

        /// <summary>
        /// Defines the documents name property.
        /// </summary>
        /// <returns>Virtual property value for document name.</returns>
        public DocumentNameProperty GetDocumentName()
        {
            return this.documentName;
        }

        private void SetDocumentName(DocumentNameProperty value)
        {
            this.documentName = value;
        }

        /// <summary>
        /// Gets a list of all pages in this document.
        /// </summary>
        /// <returns>An ienumerable of the documents pages</returns>
        public IEnumerable<string> GetPages()
        {
            return this.GetXml().Split(new[] { '\r', '\n' }).Where(global::MelsaVan.StringExtensions.IsNotEmpty);
        }

        /// <summary>
        /// Gets the xml for the docmument.
        /// </summary>
        /// <returns>
        /// The xml for the document
        /// </returns>
        public string GetXml()
        {
            return this.documentXml;
        }

        /// <summary>
        /// Sets the xml for the document.
        /// </summary>
        /// <param name="xml">
        /// The xml being set
        /// </param>
        public void SetXml(string xml)
        {
            this.documentXml = xml;
        }

        /// <inheritdoc/>
        public override string TypeName
        {
            get
            {
                return "Document";
            }
        }

        /// <summary>
        /// Check if the 2 document are the same.
        /// </summary>
        /// <param name="other">The other document</param>
        /// <returns>True if the 2 documents are the same.</returns>
        public bool IsSameAs(DocumentProperty other)
        {
            return (this.Name == other.Name && this.Type == other.Type) &&
                   (this.GetXml() == other.GetXml());
        }
    }
}
