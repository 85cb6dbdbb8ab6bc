/*
 * Saves and restores game progress as one binary file holding scene, money, mission flags and the
 * inventory. These fields are written by a BinaryWriter and read back by a BinaryReader in the
 * same order. It also offers MD5 helpers that hash a buffer or compare a stored hash with a fresh
 * one.
 */
using System;
using EntityEngine;
using OUTER_RIM;
using System.Security.Cryptography;
using System.IO;

namespace OUTER_RIM
{
	public class Storage
	{
		private static String savedLocation = "/Documents/data.bin";
		
		public static Byte[] getHash(Byte[] buffer)
		{
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			return md5.ComputeHash(buffer);
		}
		
		/// <summary>
		/// Returns false for a null hash or a length mismatch; otherwise it compares the two hashes
		/// byte by byte.
		/// </summary>
		public static bool validateHash(Byte[] hash, Byte[] buffer)
		{
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			Byte[] hash2 = md5.ComputeHash(buffer);
			
			if(hash == null || hash.Length != hash2.Length)
				return false;
			
			for(int i = 0; i < hash2.Length; i ++)
			{
				if(hash[i] != hash2[i])
					return false;
			}
			
			return true;
		}

		public static bool loadSavedData(World w)
		{
			if(System.IO.File.Exists(savedLocation))
			{
				try{
				    Byte[] buffer = System.IO.File.ReadAllBytes(savedLocation);
				    BinaryReader br = new BinaryReader(new MemoryStream(buffer));
				    
				    w.scene = br.ReadInt32();
			        w.player_money = br.ReadInt64();
			        
			        int i = 0;
			        
			        // Mission flags are stored without a count, so the saved number must equal the
			        // current missionLog length or every later field is misread.
			        for(i = 0; i < w.missionLog.Length; i ++)
			        {
			        	w.missionLog[i] = br.ReadBoolean();
			        }
			        
			        int incount = br.ReadInt32();
			        
			        for(i = 0; i < incount; i ++)
			        {
			        	
			        	// Fields are read in the order saveData writes them: two ints, two
			        	// length-prefixed strings, two ints, then the equipped flag.
			        	EntityEngine.World.InventoryItem item = new EntityEngine.World.InventoryItem(
			        	    br.ReadInt32(),
			        	    br.ReadInt32(),
			        	    br.ReadString(),
			        	    br.ReadString(),
			        	    br.ReadInt32(),
			        	    br.ReadInt32());
			        	    
			        	item.equiped = br.ReadBoolean();
			        	
			        	// Loaded items are appended, because the inventory is not cleared first.
			        	w.inventory.Add(item);
			        }
				}catch{
					// Any read failure, including a truncated file, deletes the file and returns
					// false. Values already assigned to w before the failure stay in place.
					Console.Error.WriteLine("Failed to load save file. Removing nonsense file...");
							try{
					File.Delete(savedLocation);
					}catch{
						
					}
					return false;
				}
				return true;
			}else{
				Console.Error.WriteLine("Nothing to load...");
			}
			return false;
		}

		public static void saveData(World w)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			
			// Every field written here must match loadSavedData's read order and types exactly.
			bw.Write(w.scene);
			bw.Write(w.player_money);
			
			int i = 0;
			
			for(i = 0; i < w.missionLog.Length; i ++)
			{
				bw.Write(w.missionLog[i]);
			}
			
			int incount = w.inventory.Count;
			bw.Write(incount);
			
			for(i = 0; i < incount; i ++)
			{
				bw.Write(w.inventory[i].id);
			    bw.Write(w.inventory[i].type);
			    bw.Write(w.inventory[i].name);
			    bw.Write(w.inventory[i].description);
			    bw.Write(w.inventory[i].val);
			    bw.Write(w.inventory[i].count);
			    bw.Write(w.inventory[i].equiped);
			}
			
			// GetBuffer returns the stream's whole internal array, which can run past the written
			// length. Loading reads only the fields it expects, so any trailing bytes go unread.
			File.WriteAllBytes(savedLocation, ms.GetBuffer());
		}
	}
}
