namespace LorroVan.Properties {
    public class Resources {
        
        public static object outOfRange;
        public static MySystem.Drawing.Bitmap passed;
        public static MySystem.Drawing.Bitmap failed;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static MySystem.Drawing.Bitmap notTested
        {
            get
            {
                return new MySystem.Drawing.Bitmap();
            }
        }

        public static object DuringTest { get; internal set; }
    }
}
