using UnityEngine;

/// <summary>
/// The camera: follows its target at a fixed offset and publishes its rotation for the digits and
/// the radar.
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public class CameraInfo
    {
        public Quaternion myRotation;
    }

    public static CameraInfo cameraInfo;

    // Inspector fields.
    public Transform target;
    public Vector3 m_vOffset;

    void Awake()
    {
        cameraInfo = new CameraInfo();
        cameraInfo.myRotation = transform.rotation;
    }

    void LateUpdate()
    {
        transform.position = target.position + m_vOffset;
        cameraInfo.myRotation = transform.rotation;
        GameManager.gData.m_vCameraAngle = transform.rotation.eulerAngles;
    }
}
