// Stand-in for TiledMax, the reader of Tiled .tmx maps that the game was built with: a small
// working replacement holding only what the game calls. It reads orthogonal maps of 8 by 8
// tiles whose layers are base64 data with zlib compression, Tiled's default.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;
using GameBoyEngine;

namespace TiledMax
{
	public class Map
	{
		private const int TILE_SIZE = 8;

		private int width;
		private int height;
		private int firstGid = 1;
		private List<uint[]> layers = new List<uint[]>();

		public static Map Open(string path)
		{
			XElement root = XDocument.Load(path).Root;
			Map map = new Map();
			map.width = (int)root.Attribute("width");
			map.height = (int)root.Attribute("height");
			XElement tileset = root.Element("tileset");
			if (tileset != null)
				map.firstGid = (int)tileset.Attribute("firstgid");
			foreach (XElement layer in root.Elements("layer"))
				map.layers.Add(readLayer(layer.Element("data"), map.width * map.height));
			return map;
		}

		private static uint[] readLayer(XElement data, int count)
		{
			if ((string)data.Attribute("encoding") != "base64" || (string)data.Attribute("compression") != "zlib")
				throw new InvalidDataException("Only base64 layer data with zlib compression is read.");
			byte[] packed = Convert.FromBase64String(data.Value.Trim());
			byte[] raw = new byte[count * 4];
			using (ZLibStream zlib = new ZLibStream(new MemoryStream(packed), CompressionMode.Decompress))
				zlib.ReadExactly(raw);
			uint[] tiles = new uint[count];
			for (int i = 0; i < count; i++)
				tiles[i] = BitConverter.ToUInt32(raw, i * 4);
			return tiles;
		}

		private bool inside(int x, int y)
		{
			return x >= 0 && y >= 0 && x < width && y < height;
		}

		public int getTileId(int x, int y, int layer)
		{
			return inside(x, y) ? (int)layers[layer][y * width + x] : 0;
		}

		public void setTileId(int x, int y, int layer, int id)
		{
			if (inside(x, y))
				layers[layer][y * width + x] = (uint)id;
		}

		/// <summary>
		/// Draws the layer's tiles with column in [tx0, tx1) and row in [ty0, ty1), its top left
		/// corner at x, y.
		/// </summary>
		public void rawdraw(int x, int y, int layer, ConsoleCore console, int tx0, int ty0, int tx1, int ty1)
		{
			for (int row = Math.Max(ty0, 0); row < Math.Min(ty1, height); row++)
				for (int column = Math.Max(tx0, 0); column < Math.Min(tx1, width); column++)
				{
					int gid = getTileId(column, row, layer);
					if (gid != 0)
						console.drawSprite(x + column * TILE_SIZE, y + row * TILE_SIZE, gid - firstGid);
				}
		}
	}
}
