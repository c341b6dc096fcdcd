/*
 * Exposes the current list-box items and the current path as properties that raise PropertyChanged
 * for bindings when they change.
 */
using System.ComponentModel;

namespace wpf_basic_menu
{
  class CilBinding : INotifyPropertyChanged
  {
    private ListBoxElement[] mcurrent_listbox;
    public ListBoxElement[] current_listbox
    {
      get
      {
        return mcurrent_listbox;
      }
      set
      {
        // Compares array references, so changing items inside the same array raises no
        // notification.
        if (mcurrent_listbox != value)
        {
          mcurrent_listbox = value;
          // This string must match the property name for bindings to refresh.
          PropertyChanged(this, new PropertyChangedEventArgs("current_listbox"));
        }
      }
    }

    private string mcurrent_path;
    public string current_path
    {
      get
      {
        return mcurrent_path;
      }
      set
      {
        if (mcurrent_path != value)
        {
          mcurrent_path = value;
          PropertyChanged(this, new PropertyChangedEventArgs("current_path"));
        }
      }
    }

    /// <summary>
    /// The empty default handler lets the setters raise the event without a null check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };
    
  }


}
