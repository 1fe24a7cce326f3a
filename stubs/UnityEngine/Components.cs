// Stand-in for the Unity 4 engine (UnityEngine): cameras, physics values, audio, animation, rendering and the web
// request. Nothing is rendered, simulated or played: the components hold their values.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera is orthographic here, and the conversions below treat every camera as
		/// orthographic, while Unity's default camera is perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float far = 1000f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object c in FindObjectsOfType(typeof(Camera)))
					if (((Camera)c).enabled && ((Camera)c).tag == "MainCamera") return (Camera)c;
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		// Orthographic mapping between screen pixels and the world over Screen.width x Screen.height.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Its own Rigidbody or the nearest one up the parents.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>Tests the ray against a box of the collider's size at its transform.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			// Every collider, WheelCollider included, is tested here as a box of its size, while
			// Unity tests each collider's own shape.
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, farthest = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ds[i]) < 1e-7f)
				{
					if (os[i] < -half[i] || os[i] > half[i]) return false;
					continue;
				}
				float a = (-half[i] - os[i]) / ds[i], b = (half[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(a, b));
				farthest = Mathf.Min(farthest, Mathf.Max(a, b));
			}
			float hit = Mathf.Max(near, 0);
			if (farthest < hit || hit > distance) return false;
			hitInfo.point = ray.GetPoint(hit);
			hitInfo.distance = hit;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float rpm;
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		// As in the engine: the object of the other's rigidbody when it has one, else of its collider.
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				RaycastHit hit;
				Collider c = (Collider)o;
				if (c.enabled && c.Raycast(new Ray(origin, direction), out hit, distance) && (!any || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					any = true;
				}
			}
			return any;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Any name is stored and read back here, while Unity's Animator only keeps parameters
		/// defined in its controller and warns about other names.
		/// </summary>
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material((Shader)null)); } set { own = value; } }
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		public int width, height;
		public byte[] data;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture { }

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(Shader shader) { this.shader = shader; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
	}

	public static class Graphics
	{
		/// <summary>
		/// Does nothing here, while Unity's Blit draws the source into the destination through the
		/// material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Projector : Behaviour
	{
		public float aspectRatio = 1f;
	}

	public class ParticleEmitter : Component
	{
		public float minEmission;
		public float maxEmission;
	}

	/// <summary>A real HTTP GET, started at once; a coroutine that yields it resumes when it is done.</summary>
	public class WWW
	{
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		public WWW(string url)
		{
			// An address HttpClient can't take fails the request, reported in error, as the engine's does.
			request = Task.Run(() => new HttpClient().GetAsync(url));
		}
		public bool isDone { get { return request.IsCompleted; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (request.IsFaulted) return request.Exception.InnerException.Message;
				return request.Result.IsSuccessStatusCode ? null : (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
			}
		}
		public byte[] bytes
		{
			get
			{
				if (body == null && isDone && !request.IsFaulted) body = request.Result.Content.ReadAsByteArrayAsync().Result;
				return body ?? new byte[0];
			}
		}
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Stores the raw downloaded bytes without decoding them or changing width and height,
		/// while Unity decodes PNG or JPG data and resizes the texture to the image.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { tex.data = bytes; }
	}
}
