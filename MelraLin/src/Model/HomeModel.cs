/*
 * Holds menu width and height and two network name strings as plain settable properties.
 */
namespace MelraLin.Model
{
    class HomeModel
    {
        public double MenuWidth { get; set; }
        public double MenuHeight { get; set; }

        public string NetworkNullName { get; set; }
        public string NetworkLocalName { get; set; }
    }
}
