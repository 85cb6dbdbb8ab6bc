// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Graphics. No renderer: textures,
// frame buffers and shaders open no file and draw nothing; a shader keeps its uniform values.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat
	{
		Rgba
	}

	public enum PixelBufferOption
	{
		None,
		Renderable
	}

	public enum TextureFilterMode
	{
		Linear,
		Nearest
	}

	public class Texture2D
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// The file is not opened: the texture is a blank 1 by 1 placeholder.
		/// </summary>
		public Texture2D(string filename, bool mipmap) : this(1, 1, mipmap, PixelFormat.Rgba, PixelBufferOption.None)
		{
		}

		public void SetFilter(TextureFilterMode filter)
		{
		}
	}

	public class FrameBuffer
	{
		public void SetColorTarget(Texture2D target, int level)
		{
		}

		public void SetDepthTarget(Texture2D target)
		{
		}
	}

	public class GraphicsContext
	{
		public FrameBuffer Screen { get; } = new FrameBuffer();

		/// <summary>
		/// The handheld's screen, 960 by 544.
		/// </summary>
		public ImageRect GetViewport()
		{
			return new ImageRect(0, 0, 960, 544);
		}

		public void SetClearColor(Vector4 color)
		{
		}

		public void SetFrameBuffer(FrameBuffer buffer)
		{
		}

		public void SwapBuffers()
		{
		}
	}

	public class ShaderProgram : IDisposable
	{
		/// <summary>
		/// The uniform values set so far, by index.
		/// </summary>
		public Dictionary<int, object> UniformValues { get; } = new Dictionary<int, object>();

		public ShaderProgram(string filename)
		{
		}

		public void SetUniformBinding(int index, string name)
		{
		}

		public void SetAttributeBinding(int index, string name)
		{
		}

		public void SetUniformValue(int index, ref Matrix4 value)
		{
			UniformValues[index] = value;
		}

		public void SetUniformValue(int index, ref Vector4 value)
		{
			UniformValues[index] = value;
		}

		public void SetUniformValue(int index, float value)
		{
			UniformValues[index] = value;
		}

		public void Dispose()
		{
		}
	}
}
