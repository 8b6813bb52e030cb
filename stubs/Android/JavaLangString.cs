// Stand-in for java.lang.String, made by the scripts with new AndroidJavaObject("java.lang.String",
// text) to fill a java.util.HashMap. Two strings with the same text are equal, as in Java.

namespace java.lang
{
    public class String
    {
        private readonly string text;

        public String(string text)
        {
            this.text = text ?? "";
        }

        public override bool Equals(object other)
        {
            String that = other as String;
            return that != null && that.text == text;
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }

        public override string ToString()
        {
            return text;
        }
    }
}
