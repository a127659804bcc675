/*
 * Three static string fields shared by the whole process; instances carry no state of their own.
 */
namespace Xj0
{
   public class RequestGetIterationDataEventArgs
   {
      public static string IterationName;

      public static string DataName;

      public static string RequestName;
   }
}
