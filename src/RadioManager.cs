/*
 * Holds no state and has only an empty parameterless constructor.
 */
namespace WPFOSD
{
    class RadioManager
    {
        public RadioManager()
        {
        }

    }
}
