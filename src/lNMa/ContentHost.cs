/*
 * lNUB subclass that exposes its readonly bUoe field through GetContent.
 */
using jUo0;
using CNUY;

namespace lNMa
{
    public class ContentHost : lNUB
    {
        private readonly bUoe content;

        public bUoe GetContent()
        {
            return this.content;
        }
    }
}
