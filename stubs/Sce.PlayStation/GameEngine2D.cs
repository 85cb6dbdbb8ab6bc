// Stand-in for the PlayStation Mobile SDK's GameEngine2D library (Sce.PlayStation.HighLevel.
// GameEngine2D): not a renderer. A scene keeps its children and the sprite lists their sprites as
// data, and the director remembers what each Render pass would have drawn, showing nothing.
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Node
	{
		public List<Node> Children { get; } = new List<Node>();

		public void AddChild(Node child)
		{
			Children.Add(child);
		}

		public void RemoveAllChildren(bool dispose)
		{
			Children.Clear();
		}
	}

	public class Camera2D
	{
		public void SetViewFromViewport()
		{
		}
	}

	public class Scene : Node
	{
		public Camera2D Camera { get; } = new Camera2D();
	}

	public struct RawSpriteTile
	{
		public TRS Quad;
		public Vector2i TileIndex2D;
		public bool FlipU, FlipV;

		public RawSpriteTile(TRS quad, Vector2i tileIndex, bool flipU, bool flipV)
		{
			Quad = quad;
			TileIndex2D = tileIndex;
			FlipU = flipU;
			FlipV = flipV;
		}
	}

	public class RawSpriteTileList : Node
	{
		public TextureInfo TextureInfo;
		public List<RawSpriteTile> Sprites { get; } = new List<RawSpriteTile>();

		public RawSpriteTileList(TextureInfo textureInfo)
		{
			TextureInfo = textureInfo;
		}
	}

	public class SpriteUV : Node
	{
		public TextureInfo TextureInfo;
		public TRS Quad;
		public Vector2 Position;
		public Vector2 Scale;
		public SpriteRenderer.ISpriteShader Shader;

		public SpriteUV()
		{
		}

		public SpriteUV(TextureInfo textureInfo)
		{
			TextureInfo = textureInfo;
		}
	}

	public class SpriteRenderer
	{
		public interface ISpriteShader
		{
			void SetMVP(ref Matrix4 value);
			void SetColor(ref Vector4 value);
			void SetUVTransform(ref Vector4 value);
			ShaderProgram GetShaderProgram();
		}
	}

	public class GraphicsLayer
	{
		public GraphicsContext Context { get; } = new GraphicsContext();
	}

	public class Director
	{
		public static Director Instance { get; private set; }

		public GraphicsLayer GL { get; } = new GraphicsLayer();
		public Scene CurrentScene { get; private set; }
		/// <summary>
		/// The nodes that the last Render pass would have drawn.
		/// </summary>
		public List<Node> Rendered { get; private set; } = new List<Node>();

		public static void Initialize(int spriteCapacity, int drawHelpersCapacity)
		{
			Instance = new Director();
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			CurrentScene = scene;
		}

		public void Update()
		{
		}

		public void Render()
		{
			Rendered = new List<Node>(CurrentScene.Children);
		}

		public void PostSwap()
		{
		}
	}
}
