// Namespaces the GroupBar files import that hold no types of their own yet.
namespace Lanvaria.Animations
{
}

namespace Lanvaria.Utility.Logging
{
}

namespace Lanvaria.Windows.Forms.Tools.Design
{
}

namespace Lanvaria.Windows.Forms.Tools.Properties
{
}
