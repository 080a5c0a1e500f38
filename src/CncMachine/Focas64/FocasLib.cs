/*
 * Declares a partial FocasLib deriving from FocasLibBase, whose parameterless constructor adds no
 * setup of its own.
 */
using Productivity.FocasDetector.CncMachine.Focas;

namespace Productivity.FocasDetector.CncMachine.Focas64
{
    public partial class FocasLib : FocasLibBase
    {
        public FocasLib()
        {
        }
    }
}
