/*
 * Moves the object along one of four fixed world axes, chosen from the CnControls horizontal and
 * vertical axes and expressed relative to the main camera.
 */
using UnityEngine;

namespace CustomJoystick
{
	public class FourWayController : MonoBehaviour 
	{
		Transform _mainCameraTransform;

		Vector3 [] directionalVectors = new Vector3 [4] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

		void Awake()
		{
			_mainCameraTransform = Camera.main.transform;
		}

		void Update()
		{
			var inputVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
			// Inputs with squared length under 0.00001 leave the object still.
			if(inputVector.sqrMagnitude >= 0.00001f)
			{
				Vector3 closestVector = directionalVectors[0];
				float closestDot = Vector3.Dot(inputVector, closestVector);

				for(int i = 1; i < directionalVectors.Length; i++)
				{
					float currentDot = Vector3.Dot(inputVector, directionalVectors[i]);
					if(currentDot > closestDot)
					{
						closestVector = directionalVectors[i];
						closestDot = currentDot;
					}
				}

				// The chosen axis is turned into the camera's local space, flattened and
				// normalized, so movement is one unit per second. A direction with no horizontal
				// part after flattening normalizes to zero, and nothing moves.
				Vector3 resultVector = _mainCameraTransform.InverseTransformDirection(closestVector);
				resultVector.y = 0;
				resultVector.Normalize();

				transform.position += resultVector * Time.deltaTime;
			}
		}
	}
}
