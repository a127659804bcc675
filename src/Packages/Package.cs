/*
 * Package record with its own Id, a second GUID PackageId, a kind, a diagram and a name. The
 * constructor and the setters for Kind, Diagram and Name are private, so only code inside this
 * class can create instances or assign those three values.
 */
using System;
using PackageModel;
using PackageKinds;
using DiagramModel;
using Strings;

namespace Packages
{
    public class Package : IPackage
    {
        private Guid id;

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        private Guid packageId;
        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        private PackageKind kind;
        public PackageKind Kind
        {
            get { return kind; }
            private set { kind = value; }
        }

        private DiagramBase diagram;
        public DiagramBase Diagram
        {
            get { return diagram; }
            private set { diagram = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        private Package()
        {
        }

        /// <summary>
        /// Casts the argument to string, so a non-string argument throws InvalidCastException. It
        /// returns true when the text equals any of three strings fetched from EncodedStrings by
        /// id, using the case-sensitive ordinal string comparison.
        /// </summary>
        private static bool IsReservedName(object value)
        {
            string text = (string)value;
            return text == EncodedStrings.Get(17312)
                || text == EncodedStrings.Get(17342)
                || text == EncodedStrings.Get(17382);
        }
    }
}
