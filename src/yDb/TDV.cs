/*
 * Holds a string item and a flag telling whether that item is a file, and moves both through the
 * base class's value store under two looked-up keys.
 */
#pragma warning disable CS1591

namespace yDb
{
    using MryA;
    using SzW;
    using System;
    using uzg;
    using Dry3;
    
    
    public class TDV : MryA.pryg
    {
        private string item;
        
        private bool itemIsFile;
        
        public TDV(SzW.rz2 document, string Item, bool ItemIsFile) : 
                base(document)
        {
            this.Item = Item;
            this.Jgmi(ItemIsFile);
        }
        
        /// <summary>
        /// The id constructor leaves the item null and the flag false until LoadObjectData fills
        /// them.
        /// </summary>
        public TDV(SzW.rz2 document, System.Guid id) : 
                base(document, id)
        {
        }
        
        public string Item
        {
            get
            {
                return this.item;
            }
            set
            {
                this.item = value;
            }
        }

        public bool jgmR()
        {
            return this.itemIsFile;
        }
        
        public void Jgmi(bool value)
        {
            this.itemIsFile = value;
        }
        
        public override string ToString()
        {
            // Formats through a looked-up format string, with Item as argument 0 and the flag as
            // argument 1.
            return string.Format(((string)(fraD.xraI.qESJ(310644))), this.Item, this.jgmR());
        }
        
        public override string TypeName
        {
            get
            {
                return ((string)(fraD.xraI.qESJ(300712)));
            }
        }
        
        public override void CommitObjectData()
        {
            // These two keys must match the ones LoadObjectData reads back.
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(289218))), Dry3.BryG.pqr(this.Item));
            this.Fngw().SetValue(((string)(fraD.xraI.qESJ(310708))), Dry3.BryG.Create(this.jgmR()));
        }
        
        public override void LoadObjectData()
        {
            this.Item = ((string)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(289218))))));
            // Unboxing to bool throws if the stored flag is null or not a bool.
            this.Jgmi(((bool)(this.Fngw().GetValue(((string)(fraD.xraI.qESJ(310708)))))));
        }
    }
}
