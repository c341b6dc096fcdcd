/*
 * Holds state shown by the main window and its map view for WPF data binding. Each setter compares
 * the new value with its backing field. Only when they differ does it store the value and raise
 * PropertyChanged with the property's name, so bound controls refresh once per real change.
 * limitation_enum and target_coords are the exceptions: they store changes without raising the
 * event. limitation also turns the enum names Normal, Light and Heavy into Czech display labels
 * before storing them.
 */
using System.ComponentModel;
using System.Windows;

namespace wpf_basic_menu
{
    internal class MainWindowBinding : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so the setters can raise the event without a null check
        /// even when no control has subscribed yet.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private string mlimitation;
        private EnumPersonLimitation mlimitation_enum;
        private string mtarget;
        private System.Windows.Visibility mtarget_controls_visibility;
        /// <summary>
        /// Starts at (-1, -1, -1, EnumSide.None) and keeps that value until target_coords is
        /// assigned.
        /// </summary>
        private (int, int, int, EnumSide) mtarget_coords = (-1, -1, -1, EnumSide.None);

        private string mimage_kiosk_path;
        private string mimage_stairs_path;
        private string mimage_escalator_path;
        private string mimage_lift_path;
        private string mimage_door_path;

        // label_limitation
        public string limitation
        {
            get { return mlimitation; }
            set
            {
                if (mlimitation != value)
                {
                    // The raw value is stored first and is overwritten only when it equals one of
                    // the three enum names. Any other text, including null, is kept as given. For
                    // example, "Light" is stored as "Lehké omezení". Because the field then holds
                    // the label, setting "Light" again differs from it and raises the event again.
                    mlimitation = value;
                    if (value == EnumPersonLimitation.Normal.ToString()) mlimitation = "Normální";
                    if (value == EnumPersonLimitation.Light.ToString()) mlimitation = "Lehké omezení";
                    if (value == EnumPersonLimitation.Heavy.ToString()) mlimitation = "Těžké omezení";

                    // The string must match the property name exactly, or bound controls will not
                    // refresh. The same holds for every other setter in this class.
                    PropertyChanged(this, new PropertyChangedEventArgs("limitation"));
                }
            }
        }
        public EnumPersonLimitation limitation_enum
        {
            get { return mlimitation_enum; }
            set
            {
                if (mlimitation_enum != value)
                {
                    // No PropertyChanged is raised here, so a binding on limitation_enum does not
                    // see later changes.
                    mlimitation_enum = value;
                }
            }
        }
        public string target
        {
            get { return mtarget; }
            set
            {
                if (mtarget != value)
                {   
                    mtarget = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("target"));
                }
            }
        }
        public System.Windows.Visibility target_controls_visibility
        {
            get { return mtarget_controls_visibility; }
            set
            {
                if (mtarget_controls_visibility != value)
                {
                    mtarget_controls_visibility = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("target_controls_visibility"));
                }
            }
        }
        public (int, int, int, EnumSide) target_coords
        {
            get { return mtarget_coords; }
            set 
            {
                var c = mtarget_coords;
                var t = value;
                // Compares the four items one by one and stores the value only if any of them
                // differs. No event is raised for this property.
                if (c.Item1 != t.Item1 || c.Item2 != t.Item2 || c.Item3 != t.Item3 || c.Item4 != t.Item4)
                {
                    mtarget_coords = value;
                }
            }
        }

        // mapa.xaml
        public string image_kiosk_path 
        { 
            get { return mimage_kiosk_path; }
            set
            {
                if (mimage_kiosk_path != value)
                {
                    mimage_kiosk_path = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_kiosk_path"));
                }
            }
        }
        public string image_stairs_path
        {
            get { return mimage_stairs_path; }
            set
            {
                if (mimage_stairs_path != value)
                {
                    mimage_stairs_path = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_stairs_path"));
                }
            }
        }
        public string image_escalator_path
        {
            get { return mimage_escalator_path; }
            set
            {
                if (mimage_escalator_path != value)
                {
                    mimage_escalator_path = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_escalator_path"));
                }
            }
        }
        public string image_lift_path
        {
            get { return mimage_lift_path; }
            set
            {
                if (mimage_lift_path != value)
                {
                    mimage_lift_path = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_lift_path"));
                }
            }
        }
        public string image_door_path
        {
            get { return mimage_door_path; }
            set
            {
                if (mimage_door_path != value)
                {
                    mimage_door_path = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_door_path"));
                }
            }
        }

        private double mimage_height;
        public double image_height
        {
            get { return mimage_height; }
            set
            {
                // Uses a plain double comparison, so any different value, however small, raises
                // the event.
                if (mimage_height != value)
                {
                    mimage_height = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_height"));
                }
            }
        }
        /// <summary>
        /// Built from GlobConst paths when the object is created, so the NFC image path is already
        /// set before any binding reads it.
        /// </summary>
        private string mimageNFCGifPath = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_NFC_GIF);

        public string imageNFCGifPath
        {
            get { return mimageNFCGifPath; }
            set
            {
                if (mimageNFCGifPath != value)
                {
                    mimageNFCGifPath = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("imageNFCGifPath"));
                }
            }
        }


    }
}
