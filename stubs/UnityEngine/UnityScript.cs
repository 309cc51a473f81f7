// Stands in for Unity's UnityScript runtime: the Array and parseInt that CarStatus and GameControl call.
namespace UnityScript.Lang
{
    public class Array : System.Collections.ArrayList
    {
        public int Push(object value)
        {
            Add(value);
            return Count;
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(float value)
        {
            return (int)value;
        }
    }
}
