namespace NorviRa.Customer {
    
    
    public partial class Resource {
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f140000
            public const int image_share_filepaths = 2132017152;
            
            // aapt resource value: 0x7f140001
            public const int microsoft_maui_essentials_fileprovider_file_paths = 2132017153;
            
            static Xml() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
