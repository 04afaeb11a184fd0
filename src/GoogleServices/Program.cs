/*
 * Holds an empty Main, so running it does nothing.
 */
namespace QuaraNo.Cms.GoogleServices
{
    public class Program
    {
        public static void Main()
        {
        }
    }
}
