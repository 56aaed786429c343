namespace evriVan {
    /// <summary>
    ///   Trida pro jiste dlouhe a opakujici se stringy, pro vyhledani pomoci prekladove listy
    /// </summary>
    // Tato trida byla vygerenovana automaticky nastrojem StronglyTypedResourceBuilder
    // tridou pres nastroj jako je ResGen nebo Visual Studio.
    // Chcete-li pridat nebo odebrat odkaz, upravte soubor .ResX a znovu spuste ResGen
    // s prepinacem /str nebo znovu vytvorte svuj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Obrazek {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Obrazek() {
        }
        
        /// <summary>
        ///   Vraci odkazovanou tridu ResourceManager pouzivanou touto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("evriVan.Obrazek", typeof(Obrazek).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Predefinuje aktualni CurrentUICulture vlastnost prekladu odkazovanou touto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Point.
        /// </summary>
        internal static System.Drawing.Point ctxPlocha_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("ctxPlocha.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Windows.Forms.ImageListStreamer.
        /// </summary>
        internal static System.Windows.Forms.ImageListStreamer imageList1_ImageStream {
            get {
                object obj = ResourceManager.GetObject("imageList1.ImageStream", resourceCulture);
                return ((System.Windows.Forms.ImageListStreamer)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Point.
        /// </summary>
        internal static System.Drawing.Point imageList1_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("imageList1.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Point.
        /// </summary>
        internal static System.Drawing.Point printDialogObr_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("printDialogObr.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon printPreviewDialog1_Icon {
            get {
                object obj = ResourceManager.GetObject("printPreviewDialog1.Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Point.
        /// </summary>
        internal static System.Drawing.Point printPreviewDialog1_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("printPreviewDialog1.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda vyhledany zdroj lokalizovany typu System.Drawing.Point.
        /// </summary>
        internal static System.Drawing.Point saveFileDialog1_TrayLocation {
            get {
                object obj = ResourceManager.GetObject("saveFileDialog1.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
    }
}
