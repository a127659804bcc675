/*
 * Exposes a rotate-widget action's settings for editing: every member forwards to the object
 * ntp7() returns, keyed by VylF(), so nothing is cached here and each read reflects the current
 * action. Degrees and both offsets are read as StringLiteral and set from strings together with an
 * aFp callback. Duration is set from a double but read back as text, easing crosses as the int
 * value of AnimationEasing, and the rotate type crosses as a display string through IxConstants.
 */
using rvy;
using YG1;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using lFX;

namespace TT9
{
    public class QTE : kGg<IxRotateWidgetAction>
    {
        public StringLiteral FhBE()
        {
            return ntp7().GetDegreeLiteral(VylF());
        }

        public string UhBl()
        {
            // The duration is formatted with its default ToString, so the text follows the current
            // culture's number format.
            var value = ntp7().GetDuration(VylF());
            return value.ToString();
        }

        public bool Clockwise
        {
            get
            {
                return ntp7().GetClockwise(VylF());
            }
            set
            {
                ntp7().SetClockwise(VylF(), value);
            }
        }

        public string EhBD()
        {
            return IxConstants.ToDisplayString(ntp7().GetRotateType(VylF()));
        }

        public int IhBo()
        {
            return (int)ntp7().GetEasing(VylF());
        }

        public StringLiteral OffsetX => ntp7().GetOffsetXLiteral(VylF());

        public StringLiteral OffsetY => ntp7().GetOffsetYLiteral(VylF());

        public string Anchor
        {
            get
            {
                return ntp7().GetAnchor(VylF());
            }
            set
            {
                ntp7().SetAnchor(VylF(), value);
            }
        }

        public void mhBk(string value, aFp callback)
        {
            ntp7().SetDegrees(VylF(), value, callback);
        }

        public void JhB3(double value)
        {
            ntp7().SetDuration(VylF(), value);
        }

        /// <summary>
        /// EhBD builds this string with ToDisplayString; here it is turned back with
        /// DisplayStringToMoveBehavior before being stored.
        /// </summary>
        public void hhB1(string value)
        {
            ntp7().SetRotateType(VylF(), IxConstants.DisplayStringToMoveBehavior(value));
        }

        /// <summary>
        /// Any int is cast to AnimationEasing as is, mirroring IhBo, which returns the enum's int
        /// value.
        /// </summary>
        public void ahBK(int value)
        {
            ntp7().SetEasing(VylF(), (AnimationEasing)value);
        }

        public void FhBQ(string value, aFp callback)
        {
            ntp7().SetOffsetX(VylF(), value, callback);
        }

        public void FhBG(string value, aFp callback)
        {
            ntp7().SetOffsetY(VylF(), value, callback);
        }
    }
}
