/*
 * Exposes an opacity action's opacity, easing and duration for editing, with each member passing
 * VylF() to the object ntp7() returns. Easing crosses as the int value of AnimationEasing, and
 * duration is set as a double but read back as its ToString text.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using lFX;
using Quaratia.Platform;
using YG1;

namespace FTv
{
    public class UT2 : kGg<IxSetOpacityAction>
    {
        public string thB5()
        {
            return ntp7().GetOpacity(VylF());
        }

        public StringLiteral Opacity => ntp7().GetStringLiteral(VylF());

        public aFp ShBN() => ntp7().GetOpacityExpressionScope(VylF());

	public int shBn() => (int)ntp7().GetEasing(VylF());

	public string PhBY()
	{
		var duration = ntp7().GetOpacityDuration(VylF());
		return duration.ToString();
	}

	public void qhBV(string value, aFp callback)
	{
		ntp7().SetOpacity(VylF(), value, callback);
	}

	public void xhB2(int value)
	{
		ntp7().SetEasing(VylF(), (AnimationEasing)value);
	}

	public void mhBf(double value)
	{
		ntp7().SetOpacityDuration(VylF(), value);
	}
    }
}
