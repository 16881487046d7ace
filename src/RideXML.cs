/*
 * Holds one ride's data at one level: prefab, name, life values, purchase fields and head image.
 */
using UnityEngine;
using LitJson;

public class RideXML
{
		public int rideID;
		public int level;
		public string prefab;
		public string name;
		public int Baselife;
		public int AddLife;
		public string payType;

		public int buyCount;
		public string leveCount;
		public int onekeyCount;

		public string headImg;
}
