using sessioninterfaces.SharedObjectType;

// The computer picker opened on a UNC path already in the list, to edit it.
internal sealed class UncPathEditDialog : ComputerPickerDialog
{
   public UncPathEditDialog(ISharedObjectType sot, string uncPath)
      : base(sot)
   {
      this.textBox1.Text = uncPath;
   }

   public string GetEditedPath() { return this.GetEnteredName(); }
}
