using UnityEngine;
using System.Collections.Generic;

public class SideroomsToTheGrid : MonoBehaviour {
	
	//PUTTING THE SIDE ROOMS
	public List<GameObject> PutSideRoomsToTheGrid (ref int[,] grid, int roomNumber, int sideRoomProbability, GameObject[] combatSiderooms, 
	                                                   GameObject[] magicSiderooms, GameObject[] dealSiderooms) {
		// modifies the path; path generation part. Any tile with a number from 19 to 26 and every doorway 
		// (tile numbers less than 19 or more than 26 (except 35, 36, 37, 38) is a regular doorway) has the 
		// chance of becoming a doorway to a side room. If a room is a dead end 
		//(corner, T or + tile, and not a boss or start room tile) then the probability of generating a side room is 100%
		
		int rand; 
		List<int> magicCombatDeal = new List<int>(); //	0 is magic, 1 is combat, 2 is deal
		magicCombatDeal.Add (0);	
		magicCombatDeal.Add (1);	
		magicCombatDeal.Add (2);	
		
		// Gathers every connector cell (codes 19-26) in row-major order.
		List<int[]> listOfCorners = new List<int[]>();
		for(int i = 0; i < roomNumber*2+1; i++) {
			for(int j = 0; j < 7; j++){
				if(grid[i,j] > 18 && grid[i,j] < 27){
					int[] cornerPos = {i, j};
					listOfCorners.Add(cornerPos); // adds corner position in the grid to the list
				}
			}
		}
		// Marks three distinct connectors as special by adding 8, so 19-26 become 27-34. With
		// fewer than three connectors, the list index throws.
		for(int i = 0; i < 3; i++){
			rand = Random.Range(0, listOfCorners.Count);
			grid[listOfCorners[rand][0], listOfCorners[rand][1]] += 8; //adds 8 to those tiles, thus putting them into the 35-38 'domain'
			listOfCorners.RemoveAt(rand);
		}
		
		
		GameObject[][] specialSideRooms = new GameObject[][]{magicSiderooms, combatSiderooms, dealSiderooms};
		List<GameObject> specialSideroomsList = new List<GameObject> ();
		// Magic, combat and deal are each used exactly once, in random order, with one random
		// prefab taken from each array. The instantiator hands them out in grid scan order.
		for(int i = 0; i < 3; i++){ //3 because there are only 3 types of sideroom in the prototype
			rand = Random.Range(0, magicCombatDeal.Count);
			GameObject[] siderooms = specialSideRooms[magicCombatDeal[rand]];
			specialSideroomsList.Add(siderooms[Random.Range(0, siderooms.Length)]);
			magicCombatDeal.RemoveAt(rand);
		}

		
		// Each connector code allows a fixed set of neighbours and picks one at random: 15/35 at
		// j-1, 16/36 at i+1, 17/37 at j+1 and 18/38 at i-1.
		for(int i = 0; i < roomNumber*2+1; i++){ // looping through the grid rows
			for(int j = 0; j < 7; j++){ // looping through the grid columns
				switch(grid[i,j]) {
				// Special connectors always get a side room, with no probability roll.
				case 27: grid[i, j-1] = 35;	break;
				case 28: grid[i, j+1] = 37;	break;
				case 29: 
					switch(Random.Range(0, 2)){
					case 0: grid[i, j-1] = 35;	break;
					case 1:	grid[i+1, j] = 36;	break;
					}
					break;
	
				case 30: 
					switch(Random.Range(0, 2)){
					case 0: grid[i, j-1] = 35;	break;
					case 1:	grid[i-1, j] = 38;	break;
					}
					break;
				case 31: 
					switch(Random.Range(0, 2)){
					case 0: grid[i, j+1] = 37;	break;
					case 1:	grid[i-1, j] = 38;	break;
					}
					break;
				case 32: 
					switch(Random.Range(0, 2)){
					case 0: grid[i, j+1] = 37;	break;
					case 1:	grid[i+1, j] = 36;	break;
					}
					break;
				case 33: 
					switch(Random.Range(0, 3)){
					case 0: grid[i, j+1] = 37;	break;
					case 1:	grid[i-1, j] = 38;	break;
					case 2:	grid[i+1, j] = 36;	break;
					}
					break;
				case 34: 
					switch(Random.Range(0, 3)){
					case 0: grid[i, j-1] = 35;	break;
					case 1:	grid[i-1, j] = 38;	break;
					case 2:	grid[i+1, j] = 36;	break;
					}
					break;
				}
				// The roll happens once for every cell, connector or not. It ranges over 0-99, so
				// a probability of 30 gives a 30% chance, 0 never passes and 100 always passes.
				if(Random.Range(0, 100) < sideRoomProbability){
					switch(grid[i,j]){
					case 19: grid[i, j-1] = 15; break;
					case 20: grid[i, j+1] = 17;	break;
					case 21: 
						switch(Random.Range(0, 2)){
						case 0: grid[i, j-1] = 15;	break;
						case 1:	grid[i+1, j] = 16;	break;
						}
						break;
						
					case 22: 
						switch(Random.Range(0, 2)){
						case 0: grid[i, j-1] = 15;	break;
						case 1:	grid[i-1, j] = 18;	break;
						}
						break;
					case 23: 
						switch(Random.Range(0, 2)){
						case 0: grid[i, j+1] = 17;	break;
						case 1:	grid[i-1, j] = 18;	break;
						}
						break;
					case 24: 
						switch(Random.Range(0, 2)){
						case 0: grid[i, j+1] = 17;	break;
						case 1:	grid[i+1, j] = 16;	break;
						}
						break;
					case 25: 
						switch(Random.Range(0, 3)){
						case 0: grid[i, j+1] = 17;	break;
						case 1:	grid[i-1, j] = 18;	break;
						case 2:	grid[i+1, j] = 16;	break;
						}
						break;
					case 26: 
						switch(Random.Range(0, 3)){
						case 0: grid[i, j-1] = 15;	break;
						case 1:	grid[i-1, j] = 18;	break;
						case 2:	grid[i+1, j] = 16;	break;
						}
						break;
					}
				}
			}
		}
		return specialSideroomsList;
	}
		
}
