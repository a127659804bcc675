/*
 * Holds three independent on/off options exposed as plain read-write properties with no
 * validation.
 */
namespace ControlOptions
{
    public class OptionFlags: AUV7.yUVk
    {
        /// <summary>
        /// The backing fields start as false, so a new instance has every option off until it is
        /// set.
        /// </summary>
        private bool firstOption;
        
        private bool secondOption;
        
        private bool thirdOption;
        
        public bool FirstOption
        {
            get { return this.firstOption; }
            set { this.firstOption = value; }
        }
        
        public bool SecondOption
        {
            get { return this.secondOption; }
            set { this.secondOption = value; }
        }
        
        public bool ThirdOption
        {
            get { return this.thirdOption; }
            set { this.thirdOption = value; }
        }
    }
}
