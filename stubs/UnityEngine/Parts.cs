// Plain stand-in of the game engine's parts, not the engine: bodies, sounds, renderers and meshes are plain data,
// skins, texts and textures blank placeholders; WWW does a real HTTP GET and the Android ad view prints its calls.
using System;
using System.Net.Http;

namespace UnityEngine
{
	// No physics: the host delivers collisions with SendMessage.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position => transform.position;
	}

	public class Collision
	{
		public Collision (GameObject other) => gameObject = other;

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	}

	public class AudioClip : Object { }

	// Prints a line for each sound played.
	public class AudioSource : Behaviour
	{
		public bool loop;

		public void Play () => Console.WriteLine($"sound {gameObject.name}{(loop ? " looping" : "")}");

		public void PlayOneShot (AudioClip clip) => Console.WriteLine($"sound {gameObject.name} {clip?.name}");
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIText : Behaviour { }

	public class GUITexture : Behaviour { }

	// The GET is done at once; error is null unless the request failed.
	public class WWW
	{
		static readonly HttpClient _http = new HttpClient();

		public string text = "";
		public string error;

		public WWW (string url)
		{
			try
			{
				using HttpResponseMessage reply = _http.GetAsync(url).Result;
				text = reply.Content.ReadAsStringAsync().Result;
				if (!reply.IsSuccessStatusCode)
					error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	// The Android ad view: each call is printed, nothing more.
	public class AndroidJavaObject : IDisposable
	{
		readonly string _name;

		public AndroidJavaObject (string name) => _name = name;

		public T GetStatic<T> (string fieldName) => (T)(object)new AndroidJavaObject(_name + "." + fieldName);

		public void Call (string methodName, params object[] args) => Console.WriteLine($"android {_name}.{methodName}({string.Join(", ", args)})");

		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base(className) { }
	}
}
