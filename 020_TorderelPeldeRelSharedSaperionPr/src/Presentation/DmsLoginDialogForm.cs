/*
 * The login dialog behind DmsLoginDialogService: a user name box, a masked password box, OK and
 * Cancel. After OK the entered values are read through UserName and Password.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Presentation
{
  using System.Drawing;
  using System.Security;
  using System.Windows.Forms;

  /// <summary>The DMS login dialog.</summary>
  public class DmsLoginDialogForm : Form
  {
    private readonly TextBox _userNameTextBox;
    private readonly TextBox _passwordTextBox;

    /// <summary>Initializes a new instance of the <see cref="DmsLoginDialogForm" /> class.</summary>
    public DmsLoginDialogForm()
    {
      this.Text = "DMS Login";
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.ClientSize = new Size(300, 110);

      this.Controls.Add(new Label { Text = "User name:", Location = new Point(12, 15), AutoSize = true });
      this.Controls.Add(new Label { Text = "Password:", Location = new Point(12, 45), AutoSize = true });
      _userNameTextBox = new TextBox { Name = "userNameTextBox", Location = new Point(100, 12), Width = 188 };
      _passwordTextBox = new TextBox { Name = "passwordTextBox", Location = new Point(100, 42), Width = 188, UseSystemPasswordChar = true };
      var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 75) };
      var cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 75) };
      this.Controls.AddRange(new Control[] { _userNameTextBox, _passwordTextBox, okButton, cancelButton });
      this.AcceptButton = okButton;
      this.CancelButton = cancelButton;
    }

    /// <summary>Gets the entered user name.</summary>
    public string UserName
    {
      get { return _userNameTextBox.Text; }
    }

    /// <summary>Gets the entered password.</summary>
    public SecureString Password
    {
      get
      {
        var password = new SecureString();
        foreach (char c in _passwordTextBox.Text)
        {
          password.AppendChar(c);
        }

        password.MakeReadOnly();
        return password;
      }
    }
  }
}
