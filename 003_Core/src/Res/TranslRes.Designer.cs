namespace MITEVEX.Lang.Res {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il proprio file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TranslRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TranslRes() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MITEVEX.Lang.TranslRes", typeof(TranslRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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

        internal static byte[] ResourceBytesE {
            get {
                object obj = Manager.GetObject("icona_acc", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesF {
            get {
                object obj = Manager.GetObject("icona_blocco", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesG {
            get {
                object obj = Manager.GetObject("icona_promo", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesH {
            get {
                object obj = Manager.GetObject("icona_promo_5", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesI {
            get {
                object obj = Manager.GetObject("icona_promo_am", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesJ {
            get {
                object obj = Manager.GetObject("icona_propiedad", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesK {
            get {
                object obj = Manager.GetObject("icona_sconto_d", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesL {
            get {
                object obj = Manager.GetObject("icona_sconto_d_am", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string ResourceTextM {
            get {
                return Manager.GetString("Icona_stato_8", resourceCulture);
            }
        }
        
        internal static byte[] ResourceBytesN {
            get {
                object obj = Manager.GetObject("Icona_stato_9", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string ResourceTextO {
            get {
                return Manager.GetString("ResourceTextO", resourceCulture);
            }
        }
        
        internal static string ResourceTextP {
            get {
                return Manager.GetString("ResourceTextP", resourceCulture);
            }
        }
        
        internal static string ResourceTextQ {
            get {
                return Manager.GetString("ResourceTextQ", resourceCulture);
            }
        }
        
        internal static string ResourceTextR {
            get {
                return Manager.GetString("ResourceTextR", resourceCulture);
            }
        }
        
        internal static string ResourceTextS {
            get {
                return Manager.GetString("ResourceTextS", resourceCulture);
            }
        }
        
        internal static string ResourceTextT {
            get {
                return Manager.GetString("ResourceTextT", resourceCulture);
            }
        }
        
        internal static string ResourceTextU {
            get {
                return Manager.GetString("ResourceTextU", resourceCulture);
            }
        }
        
        internal static string ResourceTextV {
            get {
                return Manager.GetString("ResourceTextV", resourceCulture);
            }
        }
        
        internal static string ResourceTextW {
            get {
                return Manager.GetString("ResourceTextW", resourceCulture);
            }
        }
        
        internal static string ResourceTextX {
            get {
                return Manager.GetString("ResourceTextX", resourceCulture);
            }
        }
        
        internal static string ResourceTextY {
            get {
                return Manager.GetString("ResourceTextY", resourceCulture);
            }
        }
        
        internal static byte[] ResourceBytesZ {
            get {
                object obj = Manager.GetObject("iconaPromo10", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAa {
            get {
                object obj = Manager.GetObject("icona_controllo_chiave_plus", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAb {
            get {
                object obj = Manager.GetObject("imgAnnoIco", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAc {
            get {
                object obj = Manager.GetObject("ResourceBytesAc", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAd {
            get {
                object obj = Manager.GetObject("ResourceBytesAd", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAe {
            get {
                object obj = Manager.GetObject("ResourceBytesAe", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ResourceBytesAf {
            get {
                object obj = Manager.GetObject("ResourceBytesAf", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
