/*
 * Holds the print settings for a typed object named "print-config": one scaling config plus
 * separate entry selections for pages and masters. Both constructors build all three objects with
 * their defaults, so the properties are non-null right after construction. The setters are
 * private, so callers change settings by mutating the returned objects in place rather than
 * replacing them.
 */
using System;
using Newtonsoft.Json;
using Quaratia.DocumentModel;
using FIk;
using zIv;

namespace NIg
{
    public class PrintConfigReader : JLV.oLK
    {
        private ScalingConfig scalingConfig;
        private PrintEntriesConfig pagesConfig;
        private PrintEntriesConfig mastersConfig;

        public PrintConfigReader(mryS.bryn ctx) : base(ctx)
        {
            Lraj.eraw.uYtZJ6();
            scalingConfig = new ScalingConfig();
            // Pages and masters get distinct instances, so selecting IDs for one leaves the other
            // printing all.
            pagesConfig = new PrintEntriesConfig();
            mastersConfig = new PrintEntriesConfig();
        }

        public PrintConfigReader(Guid id, Guid packageId) : base(id, packageId)
        {
            Lraj.eraw.uYtZJ6();
            scalingConfig = new ScalingConfig();
            pagesConfig = new PrintEntriesConfig();
            mastersConfig = new PrintEntriesConfig();
        }

        /// <summary>
        /// This override supplies the type name reported for this class.
        /// </summary>
        public override string TypeName => "print-config"; 

        public ScalingConfig PrintScalingConfig
        {
            get 
            { 
                return scalingConfig; 
            }
            private set 
            { 
                scalingConfig = value; 
            }
        }

        public PrintEntriesConfig PrintPagesConfig
        {
            get 
            { 
                return pagesConfig; 
            }
            private set 
            { 
                pagesConfig = value; 
            }
        }

        public PrintEntriesConfig PrintMastersConfig
        {
            get 
            { 
                return mastersConfig; 
            }
            private set 
            { 
                mastersConfig = value; 
            }
        }
    }
}
