// Namespaces that files of the library import while holding no type of their own yet.
namespace Lanvaria.Editors { }
namespace Lanvaria.Utility { }
namespace Lanvaria.Data { }
namespace Lanvaria.Styles.Design { }
namespace Lanvaria.Windows.Forms.Win32 { }
namespace Lanvaria.Windows.Forms.ComponentModel { }
namespace Lanvaria.WinForms.Controls.Design { }
namespace Lanvaria.Animations { }
namespace Lanvaria.Utility.Logging { }
namespace Lanvaria.Windows.Forms.Tools.Properties { }
