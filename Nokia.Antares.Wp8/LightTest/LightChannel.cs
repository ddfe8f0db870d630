/*
 * Plain data holder pairing a light channel's number with its name.
 */
namespace Nokia.Antares.Wp8.LightTest
{
    public class LightChannel
    {
        public int Number { get; set; }

        public string Name { get; set; }
    }
}
