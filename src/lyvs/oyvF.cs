using QA5e;
using SOWk;

namespace lyvs
{
    public class oyvF
    {
        private readonly FOWa firstElement;
        private readonly FOWa secondElement;
        private readonly FOWa thirdElement;
        private readonly FOWa fourthElement;
        private readonly FOWa fifthElement;
        private readonly pA5n model;
        private static oyvF instance;

        /// <summary>
        /// True while no shared instance has been assigned.
        /// </summary>
        internal static bool EsPb()
        {
            return instance == null;
        }

        internal static oyvF OsPi()
        {
            return instance;
        }
    }
}
