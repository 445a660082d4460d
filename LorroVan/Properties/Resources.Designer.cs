namespace LorroVan.Properties {
    public class Resources {
        
        public static object outOfRange;
        public static System.Drawing.Bitmap passed;
        public static System.Drawing.Bitmap failed;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static System.Drawing.Bitmap notTested
        {
            get
            {
                return new System.Drawing.Bitmap(1, 1);
            }
        }

        public static object DuringTest { get; internal set; }
    }
}
