/*
 * Base for data objects that tell WPF bindings about property changes; subclasses call
 * PropertyChangedHandler with the changed property's name.
 */
using System.ComponentModel;

namespace Weiqi.Info {
 public abstract class EntityBase : INotifyPropertyChanged {
  public event PropertyChangedEventHandler PropertyChanged;
  protected void PropertyChangedHandler(string propertyName) {
   // The handler is copied to a local before the null check, so a subscriber removed between the
   // check and the call cannot cause a null call.
   PropertyChangedEventHandler pc = this.PropertyChanged;
   if(pc != null)pc(this, new PropertyChangedEventArgs(propertyName));
  }
 }
}
