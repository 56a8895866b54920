// Stand-in for micautLib (the Windows Math Input Panel COM type library in micaut.dll), which no
// NuGet package serves. The code only names the control's type; on Windows the object comes from
// the registered COM class.
namespace micautLib
{
    public interface MathInputControl
    {
    }
}
