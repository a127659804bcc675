/*
 * A contract whose implementations accept update info and return a wxsG.ixs8.
 */
namespace mw2
{
    public interface ITextRenderResult
    {
        void Update(Qwt.awv info);
        wxsG.ixs8 uCEn();
    }
}
