/*
 * Turns device tilt, or the arrow keys, into a per-frame steering vector where x is sideways and z
 * is forward or back, which other code reads through getDirection. calibrateStartMoving samples
 * the current tilt into static offsets (calibrationX, calibrationZ, standUp). Each Update
 * subtracts those offsets, then scales and clamps the result. Reaching a z limit also raises
 * maxAccelerometterPos and flags on TutorialManager.
 */
using System;
using UnityEngine;

[Serializable]
public class AccelerometterInput : MonoBehaviour
{
    private Vector3 direction;

    [NonSerialized]
    private const float InflexionPoint = 0.2f;

    [NonSerialized]
    private const float MaxStandUpCenter = 0.7f;

    [NonSerialized]
    private static readonly float MaxLyingCenter =  - 0.4f;

    [NonSerialized]
    private static float calibrationZ;

    [NonSerialized]
    private static float calibrationX;

    [NonSerialized]
    public static bool standUp;

    public bool maxAccelerometterPos;

    private float timer;

    public virtual void Start()
    {
        calibrationZ = 0;
        this.timer = 0;
    }

    public virtual void Update()
    {
        this.direction = Vector3.zero;
        this.direction.x =  - Input.acceleration.y;
        this.direction.x -= calibrationX;
        // x is the negated, calibrated y axis, scaled by 1.3 and clamped to [-1.2, 1.2]; e.g.
        // acceleration.y = -0.5 with no offset gives 0.65.
        this.direction.x *= 1.3f;
        if (this.direction.x <= 1.2f)
        {
            if (this.direction.x >= - 1.2f)
            {
            }
            else
            {
                this.direction.x =  - 1.2f;
            }
        }
        else
        {
            this.direction.x = 1.2f;
        }
        this.direction.z =  - Input.acceleration.z;
        this.direction.z -= calibrationZ;
        if (!AccelerometterInput.standUp)
        {
            // When calibrated lying, z is pushed forward by 0.3 before the ×4 scaling below.
            this.direction.z += 0.3f;
        }
        // Keys override tilt on their axis, but z still goes through the ×4 and clamp, so Down
        // ends at -0.8 and Up at 1.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            this.direction.x =  - 1;
        }
        else
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                this.direction.x = 1;
            }
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            this.direction.z =  - 1.1f;
        }
        else
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                this.direction.z = 1.2f;
            }
        }
        this.maxAccelerometterPos = false;
        // z is scaled by 4 and clamped to [-0.8, 1]; e.g. a raw 0.1 becomes 0.4. The low limit
        // marks TutorialManager.breaked, the high one acelerated and maxAccelerometterPos.
        this.direction.z *= 4;
        if (this.direction.z <= 1)
        {
            if (this.direction.z >= - 0.8f)
            {
            }
            else
            {
                this.direction.z =  - 0.8f;
                TutorialManager.breaked = true;
            }
        }
        else
        {
            this.direction.z = 1;
            this.maxAccelerometterPos = true;
            TutorialManager.acelerated = true;
        }
    }

    public virtual Vector3 getDirection()
    {
        return this.direction;
    }

    /// <summary>
    /// Takes the current pose as neutral: -acceleration.z = 0.9 is upright and capped to 0.7, 0.1
    /// is lying and kept, -0.6 is lying and raised to -0.4. Only when lying is the sideways reading
    /// stored as calibrationX.
    /// </summary>
    public static void calibrateStartMoving()
    {
        float zPos =  - Input.acceleration.z;
        if (zPos >= AccelerometterInput.InflexionPoint)
        {
            AccelerometterInput.standUp = true;
            if (zPos >= AccelerometterInput.MaxStandUpCenter)
            {
                AccelerometterInput.calibrationZ = AccelerometterInput.MaxStandUpCenter;
            }
            else
            {
                AccelerometterInput.calibrationZ = zPos;
            }
        }
        else
        {
            AccelerometterInput.standUp = false;
            if (zPos >= AccelerometterInput.MaxLyingCenter)
            {
                AccelerometterInput.calibrationZ = zPos;
            }
            else
            {
                AccelerometterInput.calibrationZ = AccelerometterInput.MaxLyingCenter;
            }
        }
        if (AccelerometterInput.standUp)
        {
            AccelerometterInput.calibrationX = 0;
        }
        else
        {
            AccelerometterInput.calibrationX =  - Input.acceleration.y;
        }
    }
}
