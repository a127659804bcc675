/*
 * Contract for objects that expose an annotation flag and state, their GOad document and their
 * QIK2 annotation.
 */
namespace Contracts
{
	public interface IAnnotatable
	{
		bool CanAnnotate
		{
			get;
		}

		bool IsAnnotated();

		cOam.GOad GetDocument();

		mIKp.QIK2 GetAnnotation();
	}
}
