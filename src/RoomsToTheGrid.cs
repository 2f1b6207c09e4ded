using UnityEngine;

public class RoomsToTheGrid : MonoBehaviour {
	
	/// <summary>
	/// Writes the room and its four surrounding walls, so x and z must each be at least 1 and at
	/// most the grid size minus 2.
	/// </summary>
	public void RoomAndWalls (ref int[,] grid, int x, int z) { // maks a square enclosed by 4 walls
		grid[x,z] = 1;
		grid[x,z+1] = 4;
		grid[x,z-1] = 4;
		grid[x+1,z] = 5;
		grid[x-1,z] = 5;		
	}

	//PUTTING THE ROOMS THEMSELVES ONTO THE GRID
	public void PutRoomsToTheGrid(ref int[,] grid, int roomNumber) { // puts rooms onto the grid
		int rand = Random.Range (0, 2);
		// Rooms use two lanes, z = 2 and z = 4. The start room is always at x = 1.
		int xPos = 1; int zPos = rand*2+2; // zPos either 2 or 4
		RoomAndWalls(ref grid, xPos, zPos);
		grid[xPos,zPos] = 39;
		// 24 - zPos/2 gives 23 in lane 2 and 22 in lane 4.
		grid[xPos+2,zPos] = 24-zPos/2; // is responsible for creating a door to the next room (door position allready known, but sideroom cant be generated without it)
		grid[xPos,zPos+2] = 19;
		grid[xPos,zPos-2] = 20;
		int[] pos = new int[2];
		
		// Each value of i gets exactly one room. The branches below may advance i up to twice, so
		// the loop places roomNumber - 1 rooms after the start room, and the boss door goes to the
		// right of the last one.
		for(int i = 0; i < roomNumber-1; i++) { // the path will be winding through rooms by placing the rooms vertically (up or down judging by z axis)
			rand = Random.Range (0, 2);
			if(zPos == 2){
				// In lane 2, rand 0 steps two cells along x in the same lane, and rand 1 switches
				// to lane 4 at the same x. Lane 4 mirrors this.
				pos[0] = rand == 0 ? xPos+2 : xPos; //posibilities are: either make a room vertically up or horizontally to the right, same with down and left
				pos[1] = rand == 0 ? 2 : 4;
			}
			else if(zPos == 4){
				pos[0] = rand == 0 ? xPos+2 : xPos;
				pos[1] = rand == 0 ? 4 : 2;
			}
			// This branch is a lane switch: x stays the same and the door between the lanes goes
			// at z = 3.
			if(pos[1] != zPos){ // making a room horizontally
				xPos = pos[0];
				zPos = pos[1];
				RoomAndWalls(ref grid, xPos, zPos);
				grid[xPos,3] = 2; // door to the right or left
				if(zPos == 2){ // if the room is moved left or the start room
					// At x = 1 the room sits beside the start room, so the x = 0 edge gets a
					// corner and a T tile instead of a T and a plus tile.
					if(xPos == 1){ //it is actually necessary to create the tiles like this, simple math wont describe it with few lines
						grid[xPos-1, zPos+3] = 9;
						grid[xPos-1, zPos+1] = 13;
					} else {
						grid[xPos-1, zPos+3] = 12;
						grid[xPos-1, zPos+1] = 14;
					}

					grid[xPos+1, zPos+3] = 8;
					grid[xPos-1, zPos-1] = 6;
					if(i < roomNumber-2){ // if its not the last room then we make a connection to the next room
						grid[xPos+1, zPos+1] = 14;
						grid[xPos+1, zPos-1] = 10;
					}
					else { // if it is the last room, then we make a boss door and tiles
						grid[xPos+1, zPos] = 40;
						grid[xPos+1, zPos+1] = 11;
						grid[xPos+1, zPos-1] = 7;
					}


					grid[xPos, zPos-2] = 20;
					if(xPos > 1){ // door depiction tiles the connect the 'elbow-form' doors that point right (if room moved left or last room made)
						if(grid[xPos-2, zPos] == 20)
							grid[xPos-2, zPos] = 24; // connector to the door of the first room
						else if(grid[xPos-2, zPos] == 23)
							grid[xPos-2, zPos] = 25;
					}
				}
				else if(zPos == 4){ // same as above, only if room moved right
					if(xPos == 1){
						grid[xPos-1, zPos-3] = 6;
						grid[xPos-1, zPos-1] = 13;
					} else {
						grid[xPos-1, zPos-3] = 10;
						grid[xPos-1, zPos-1] = 14;
					}

					grid[xPos+1, zPos-3] = 7;
					grid[xPos-1, zPos+1] = 9;
					if(i < roomNumber-2){
						grid[xPos+1, zPos+1] = 12;
						grid[xPos+1, zPos-1] = 14;
					}
					else {
						grid[xPos+1, zPos] = 40; 
						grid[xPos+1, zPos+1] = 8;
						grid[xPos+1, zPos-1] = 11;
					}
					grid[xPos, zPos+2] = 19;
					if(xPos > 1){ // is responsible for creating a door to the next room (door position allready known, but sideroom connot be generated without it) (same as above)
						if(grid[xPos-2, zPos] == 19)
							grid[xPos-2, zPos] = 21;
						else if(grid[xPos-2, zPos] == 22)
							grid[xPos-2, zPos] = 26;
					}
				}
				// After a lane switch, the next rooms step along x. This keeps a second switch
				// from landing on the room already at this x in the old lane.
				if(i < roomNumber-2){
					xPos = xPos+2;		
					RoomAndWalls(ref grid, xPos, zPos); // move forward (x axis) and make another room
					grid[xPos-1, zPos] = 3; // door from previous room
					i++;
					if(i >= roomNumber-2){ // if last room, then make a boss door and room tiles
						grid[xPos+1, zPos] = 40;
						grid[xPos+1, zPos+1] = 8;
						grid[xPos+1, zPos-1] = 7;
					}
					// Worked values: lane 2 writes 20 at z = 0 and 22 at z = 4. Lane 4 writes 19
					// at z = 6 and 23 at z = 2.
					grid[xPos, 3*zPos-6] = 21-zPos/2; // z is either 2 or 4, and the magic numbers lead to the correct outcome
					grid[xPos, 6-zPos] = 21+zPos/2;	 // z axis connector doors (elbow-form doors that point up or down)
				}
				if(i < roomNumber-2){ // if room wasnt the last room, then continue as usual but make a horizontal connection aswell (horizontal meaning x axis, not necessarily direction of horizontaly on screen)
					xPos = xPos+2;		
					RoomAndWalls(ref grid, xPos, zPos);
					grid[xPos-1, zPos] = 3;			
					i++;
					if(i >= roomNumber-2){
						grid[xPos+1, zPos] = 40; 
						grid[xPos+1, zPos+1] = 8;
						grid[xPos+1, zPos-1] = 7;
					}
					grid[xPos-1, zPos+1] = 12;
					grid[xPos-1, zPos-1] = 10;
					grid[xPos, zPos+2] = 19;
					grid[xPos, zPos-2] = 20;		
					// The next connector is written only when at least two more rooms follow,
					// which keeps x + 2 inside the grid.
					if(i < roomNumber-3) {
						grid[xPos+2, zPos] = 24-zPos/2; // connector door to the next room
					}
				}
			}
			else{ // making a room vertically
				xPos = pos[0];
				zPos = pos[1];
				RoomAndWalls(ref grid, xPos, zPos);
				grid[xPos-1, zPos] = 3;
				// x = 3 means the previous room is the start room, so the corners go on the x = 0
				// edge.
				if(xPos == 3){
					grid[xPos-3, zPos-1] = 6;
					grid[xPos-3, zPos+1] = 9;
				}
				grid[xPos-1, zPos+1] = 12;
				grid[xPos-1, zPos-1] = 10;
				if(i >= roomNumber-2){ // if last room, then make a boss door and room tiles
					grid[xPos+1, zPos] = 40;
					grid[xPos+1, zPos+1] = 8;
					grid[xPos+1, zPos-1] = 7;
				}
				if(i < roomNumber-3) { // if room wasnt the last room, make a door to the next room
					grid[xPos+2, zPos] = 24-zPos/2;
				}
				grid[xPos, zPos+2] = 19;
				grid[xPos, zPos-2] = 20;
				
			}
		}		
	}
}
