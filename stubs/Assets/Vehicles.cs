// Stand-in for the car asset (RCCCarControllerV2) and the action-camera/ragdoll asset: plain components.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}

public class AS_ActionCamera : MonoBehaviour
{
}

public class AS_RagdollReplace : MonoBehaviour
{
}

public class RagdollForce : MonoBehaviour
{
    public Vector3 startingVelocity;
}
