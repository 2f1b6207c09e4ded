using UnityEngine;
using System.Collections.Generic;

public class RoomInstantiator : MonoBehaviour {

	/// <summary>
	/// Turns the code grid into prefabs. Cell (i, j) lands at world (i*scale, 0, j*scale), so scale
	/// 10 puts cell (3, 4) at (30, 0, 40).
	/// </summary>
	public void InstantiateRooms (GameObject wall, GameObject door, GameObject plus, GameObject corner, GameObject t, GameObject startRoom, GameObject bossRoom, GameObject[] rooms, GameObject[] normalSiderooms, List<GameObject> specialSideroomsList, float scale, int roomNumber, int[,] grid) {
		List<GameObject> tempRoomList = new List<GameObject> ();
		List<GameObject> roomsList = new List<GameObject> (rooms);
		List<GameObject> normalTempSideRoomList = new List<GameObject> ();
		List<GameObject> normalSideRoomsList = new List<GameObject> (normalSiderooms);
		int rand;
		// Draws roomNumber distinct prefabs with no repeats. rooms needs at least roomNumber
		// entries, or indexing the emptied list throws.
		for(int i = 0; i < roomNumber; i++){
			rand = Random.Range(0, roomsList.Count);
			tempRoomList.Add(roomsList[rand]);
			roomsList.RemoveAt(rand);
		}
		// The same applies to side rooms: normalSiderooms needs at least 2*roomNumber entries.
		for(int i = 0; i < roomNumber*2; i++){
			rand = Random.Range(0, normalSideRoomsList.Count);
			normalTempSideRoomList.Add(normalSideRoomsList[rand]);
			normalSideRoomsList.RemoveAt(rand);
		}
				
		for(int i = 0; i < 2*roomNumber+1; i++){ // looping through the grid rows (parallel to z axis in 3d)
			for(int j = 0; j < 7; j++){ // looping through the grid columns (parallel to x axis in 3d) and creating the prefabs accordingly
				// walls are created as colliders only, this means there wont be a model for them, but there will a wall so that player cant escape the level, eg. if you go in front of a door or around the level
				// additionaly, empty spaces are left between each room
				// doors are doors
				switch(grid[i,j]){ // 1 = room
				case 1: 
					// Ordinary rooms get a random rotation of 0, 90, 180 or 270 degrees.
					rand = Random.Range(0, 4);
					Instantiate(tempRoomList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,rand*90f,0f));
					tempRoomList.RemoveAt(0);
					break;
				case 2: 
					Instantiate(door, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
				case 3: 	
					Instantiate(door, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));				
					break;
				case 4: 
					Instantiate(wall, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
				case 5: 
					Instantiate(wall, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));
					break;
				case 6: 
					Instantiate(corner, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));				
					break;
				case 7:
					Instantiate(corner, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,-90f,0f));
					break;
				case 8:
					Instantiate(corner, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,180f,0f));
					break;
				case 9: 
					Instantiate(corner, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));
					break;
				case 10: 
					Instantiate(t, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
				case 11:
					Instantiate(t, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,-90f,0f));
					break;
				case 12:
					Instantiate(t, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,180f,0f));
					break;
				case 13: 
					Instantiate(t, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));
					break;
				case 14: 
					Instantiate(plus, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
				// Codes 15-18 and 35-38 rotate by 0, -90, 180 and 90 degrees. The side-room pass
				// writes them at j-1, i+1, j+1 and i-1 of their connector cell, in that order.
				case 15:
					Instantiate(normalTempSideRoomList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					normalTempSideRoomList.RemoveAt(0);	
					break;
				case 16:
					Instantiate(normalTempSideRoomList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,-90f,0f));
					normalTempSideRoomList.RemoveAt(0);	
					break;
				case 17: 
					Instantiate(normalTempSideRoomList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,180f,0f));
					normalTempSideRoomList.RemoveAt(0);	
					break;
				case 18: 
					Instantiate(normalTempSideRoomList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));
					normalTempSideRoomList.RemoveAt(0);	
					break;


				case 35:
					Instantiate(specialSideroomsList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					specialSideroomsList.RemoveAt(0);
					break;
				case 36:
					Instantiate(specialSideroomsList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,-90f,0f));					
					specialSideroomsList.RemoveAt(0);
					break;
				case 37:
					Instantiate(specialSideroomsList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,180f,0f));					
					specialSideroomsList.RemoveAt(0);
					break;
				case 38: 
					Instantiate(specialSideroomsList[0], new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,90f,0f));					
					specialSideroomsList.RemoveAt(0);
					break;


				//24 25 26 and 19 20 21 22 23 are special, because sideroom generation works on top of them (they are to become siderooms)
				case 39:
					// Codes 19-34 have no case, so those marker cells produce no prefab.
					Instantiate(startRoom, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
				case 40:
					Instantiate(bossRoom, new Vector3(i*scale,0.0f,j*scale), Quaternion.Euler(0f,0f,0f));
					break;
			    }
			}
		}
	}
}
