/*
 * Lends out control of the main camera's zoom one holder at a time. AcquireHandle turns off the
 * resizer's fixed sizing, deactivates any earlier handle and returns a new one carrying the
 * resizer's fixed size. ReturnHandle, given the current handle, restores fixed sizing and the
 * camera position recorded in Awake. A released handle ignores later zoom updates.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class CameraController : MonoBehaviour
    {
        private CameraResizer Resizer;
        private CameraHandle CurrentHandle;

        private Camera Camera;
        private Vector3 DesiredCameraPosition;

        public void Awake()
        {
            Camera = Camera.main;
            Resizer = Camera.GetComponent<CameraResizer>();
            DesiredCameraPosition = Camera.transform.position;
        }

        public CameraHandle AcquireHandle()
        {
            Resizer.FixCameraSize = false;
            if (CurrentHandle != null)
            {
                CurrentHandle.Release();
                CurrentHandle = null;
            }
            // The fixed size is read into the new handle so its holder knows the size the resizer
            // would use.
            CurrentHandle = new CameraHandle(Camera, Resizer.GetFixedSize());
            return CurrentHandle;
        }

        public void ReturnHandle(CameraHandle handle)
        {
            // A stale handle returned after a newer one was acquired is ignored, so it cannot undo
            // the newer holder's control.
            if (CurrentHandle != handle)
                return;

            CurrentHandle = null;
            Resizer.FixCameraSize = true;
            Resizer.UpdateCameraOrthographicSize();
            Camera.transform.position = DesiredCameraPosition;
        }
    }

    public class CameraHandle
    {
        private readonly Camera Camera;
        private readonly float DesiredSize;
        /// <summary>
        /// Cleared by Release when a newer handle takes over; zoom updates check it first.
        /// </summary>
        private bool IsActive = true;

        public CameraHandle(Camera camera, float desiredSize)
        {
            Camera = camera;
            DesiredSize = desiredSize;
        }

        public void Release()
        {
            IsActive = false;
        }

        public void UpdateZoomSize(float size)
        {
            if(IsActive)
                Camera.orthographicSize = size;
        }

        public void UpdateZoomPosition(Vector3 position)
        {
            if (IsActive)
                Camera.transform.localPosition = position;
        }

        public Vector3 GetPosition()
        {
            return Camera.transform.position;
        }

        public float GetDesiredSize()
        {
            return DesiredSize;
        }
    }
}
