using System.Windows;

namespace Cynebex.Drawing.Common
{
}
