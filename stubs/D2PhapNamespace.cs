// Stands for the D2Phap Direct2D library's namespace, which GridEventBridge imports and uses
// nothing from. Step 6's stand-ins declare its types; this only makes the using line resolve.
namespace D2Phap
{
}
