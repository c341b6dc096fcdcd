/*
 * Holds the map page's bindable values: five image paths, an NFC animation path and an image
 * height. Every setter follows one rule: it stores the value and raises PropertyChanged with the
 * property's name only when the new value differs from the backing field. Setting the same value
 * twice therefore notifies only once. Nothing is initialised here, so the strings read null and
 * image_height reads 0 until a caller assigns them.
 */
using System.ComponentModel;

namespace wpf_basic_menu
{
    internal class MapaBinding : INotifyPropertyChanged
    {
        /// <summary>
        /// An empty handler is attached up front, so PropertyChanged can be invoked directly even
        /// without subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private string mimage_kiosk_path;
        private string mimage_stairs_path;
        private string mimage_escalator_path;
        private string mimage_lift_path;
        private string mimage_door_path;
        private string mgifNFC;
        private double mimage_height;
        public string image_kiosk_path
        {
            get { return mimage_kiosk_path; }
            set
            {
                if (mimage_kiosk_path != value)
                {
                    mimage_kiosk_path = value;
                    // The name in the event args must match the property name, or bound controls
                    // will not update. Renaming a property means changing its string too, here and
                    // in every setter below.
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
        public string gifNFC
        {
            get { return mgifNFC; }
            set
            {
                if (mgifNFC != value)
                {
                    mgifNFC = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("gifNFC"));
                }
            }
        }
        public double image_height
        {
            get { return mimage_height; }
            set
            {
                // Uses a plain != on double, so setting the same height again is ignored and
                // raises nothing.
                if (mimage_height != value)
                {
                    mimage_height = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("image_height"));
                }
            }
        }
    }
}
