/*
 * Internal contract that writes iChars items from pData, starting at iOffset, and returns an int.
 */
namespace Contracts
{
	internal interface IByteWriter
	{
		int Write(byte[] pData, int iOffset, int iChars);
	}
}
