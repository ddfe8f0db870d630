/*
 * Declares a GsmFrame class that holds no state and has only a public parameterless constructor.
 */
namespace Nokia.NtaBlockLibrary
{
   public class GsmFrame
    {
       public GsmFrame()
       { }
    }
}
