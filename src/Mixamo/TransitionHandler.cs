/*
 * Contract for listing key controls and approving guarded source-to-destination transitions.
 */
using UnityEngine;

namespace Mixamo {
    public interface TransitionHandler {
        string[] KeyControls();

        bool CanTransitionTo(string guard, string source, string destination);
    }
}
