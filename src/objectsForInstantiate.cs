/*
 * Builds one level's scenery inside a rectangle centred on the origin with half-extents aRect and
 * bRect. InstantiateObjects first derives counts from the level number: a small-object total is
 * split between stones and very small plants, and a large-object total between big and petite
 * plants. It then places stones, very small plants, holders, petite plants, big plants and finally
 * inhabitants. Later steps read positions stored by earlier ones, so that order must hold.
 * Candidate points come from sector generators that cycle through the quadrants and leave gaps
 * along the axes where PlayerGUIControl marks an entrance open.
 */
using UnityEngine;

public class objectsForInstantiate : MonoBehaviour {
	
	public GameObject Man,
					  Holder;

	public GameObject[] BigPlant,
						PetitePlant,
						VeryPetitePlant,
						Stone;

	public GameObject WhiteCircle;

	//4 координаты прямоугольника в углу коридора лабиринта на первом уровне
	//предполагаем что  компонент z всех координат = 1
	private Vector3[] pointsToDraw = new Vector3[4];

	//предполагаем, что дырка в стене старта в центре, а гланый уровень симметричен относительно осей абсцисс и ординат
	//a - половина ширины первого квадрата
	//b - половина высоты первого квадрата
	public float aRect = 2.0f,
				 bRect = 1.5f;

	private int countOfWhiteCircle = 50;

	//a - половина ширины входа по горизонтали: aEntranceHor
	//b - - половина ширины входа по вертикали: aEntranceVer
	public float aEntrGoriz = 1.1f,
		         aEntrVert = 1.1f;
		   		 
	/// <summary>
	/// allCountBigObj is the total that big and petite plants split, and allCountPetiteObj the
	/// total that stones and very small plants split; countAllObstaclesFunc must set both before
	/// the split functions run.
	/// </summary>
	private int countBigPlants,
				countStones,
				countPetitePlants,
				countVeryPetitePlants,
				countMans,
				allCountBigObj,
				allCountPetiteObj;

	/// <summary>
	/// Selects randomPosSecondRegime over randomPosFirstRegime for stones and plants; holders
	/// always use the first-regime generator.
	/// </summary>
	private bool isSecondRegimeInst; 

	//диаметр камня!!!
	//(не делим пополам т.к. расстояние считается без sqrt)
	private float radiusOfStone = 0.16f;

	//массивы позиций растений и камней
	public Vector2[] petitePlantsPositions = new Vector2[0],
					 bigPlantsPositions = new Vector2[0];

	/// <summary>
	/// Filled by placingStones and placingVeryPetitePlants, read by the overlap searches, and null
	/// until those methods allocate them. Overlap tests compare squared distance with
	/// radiusOfStone, so 0.16 means a minimum centre spacing of 0.4 units.
	/// </summary>
	private Vector2[] positionsOfStones, positionsOfVeryPetitePlants;

	//id секторов генерирования новых растений
	private static int IDsectorForInstFirstRegime,
					   IDsectorForInstSecondRegime;

	//вектор направления для огибания углов в лабиринтах
	private Vector3 dr;

	//количество держателей
	public static int countHolders = 0;

	//позиция ближайшего растения для спавна непосредственно возле него 
	// настоящего человека!!!!!!!!!!!!!!!!!!!!!!!
	public Vector2 posNearPlantForFuck() {

		// Returns the stored plant position nearest this object, measured in 2D with z dropped.
		// Big plants are scanned first, with index 0 seeding the minimum, so bigPlantsPositions
		// needs at least one entry. A strictly closer petite plant then takes over, and isBigPlant
		// records which array IDmin indexes. Ties keep the earlier candidate, which favours big
		// plants.
		int IDmin = 0;

		//небольшие растения
		bool isBigPlant = true;
		
		float minDistance = Vector2.Distance(transform.position, bigPlantsPositions[IDmin]);

		for (int i = 1; i < bigPlantsPositions.Length; i++) {

			float dist = Vector2.Distance (transform.position, bigPlantsPositions[i]);

			if (minDistance > dist) {			

				minDistance = dist;
				IDmin = i;

			}

		}

		for (int i = 0; i < petitePlantsPositions.Length; i++) {
			
			float dist = Vector2.Distance (transform.position, petitePlantsPositions[i]);
			
			if (minDistance > dist) {			

				minDistance = dist;
				IDmin = i;

				//небольшие растения
				isBigPlant = false;

			}
			
		}

		//небольшие растения
		return (isBigPlant) ? bigPlantsPositions[IDmin] : petitePlantsPositions[IDmin];

	}

	//Генерирует случайную позицию (относительно всего прямоугольника) для нулевого уровня
	private Vector2 randomPosZeroRegime() {

		return new Vector2(Random.Range(-aRect, aRect), Random.Range(-bRect, bRect));

	}
	
	//Генерирует случайную позицию для первого режима
	private Vector2 randomPosFirstRegime() {

		// Advances before use and wraps after 4, so consecutive calls visit sectors 1, 2, 3, 4, 1
		// and spread objects over all four quadrants; the counter is static, so the cycle carries
		// over between levels.
		IDsectorForInstFirstRegime++;
		if(IDsectorForInstFirstRegime > 4) {

			IDsectorForInstFirstRegime = 1;

		}

		// An open entrance reserves half its width next to the axis it crosses; a closed one
		// reserves nothing, so the quadrant reaches the axis. Sector 1 is upper-left, 2
		// upper-right, 3 lower-right and 4 lower-left. With the defaults and the top and left
		// entrances open, sector 1 draws x in [-2.0, -0.55] and y in [0.55, 1.5].
		float aEV = PlayerGUIControl.isOpenLeftEntrance ? aEntrVert : 0,
			  aER = PlayerGUIControl.isOpenRightEntrance ? aEntrVert : 0,
			  aEB = PlayerGUIControl.isOpenBottomEntrance ? aEntrGoriz : 0,
			  aET = PlayerGUIControl.isOpenTopEntrance ? aEntrGoriz : 0;

		switch(IDsectorForInstFirstRegime) {

		case 1: return(new Vector2(Random.Range(-aRect, -aET/2), Random.Range(aEV/2, bRect)));
		case 2: return(new Vector2(Random.Range(aET/2, aRect), Random.Range(aER/2, bRect)));
		case 3: return(new Vector2(Random.Range(aEB/2, aRect), Random.Range(-bRect, -aER/2)));
		case 4: return(new Vector2(Random.Range(-aRect, -aEB/2), Random.Range(-bRect, -aEV/2)));
		default: return(new Vector2(0, 0));

		}

	}
	
	//Генерирует случайную позицию для второго режима
	private Vector2 randomPosSecondRegime() {

		float aEV = PlayerGUIControl.isOpenLeftEntrance ? aEntrVert : 0,
			  aER = PlayerGUIControl.isOpenRightEntrance ? aEntrVert : 0,
			  aEB = PlayerGUIControl.isOpenBottomEntrance ? aEntrGoriz : 0,
			  aET = PlayerGUIControl.isOpenTopEntrance ? aEntrGoriz : 0;

		// Inset for the central area, three quarters of aEntrGoriz (0.825 by default), which gives
		// x in [-1.175, 1.175] and y in [-0.675, 0.675].
		float delta =(3.0f*aEntrGoriz)/4.0f;

		// Cycles through 1 to 6: sectors 1 to 4 are the first regime's quadrants, and 5 and 6 both
		// fall to the central default, so one draw in three lands near the middle.
		IDsectorForInstSecondRegime++;
		if(IDsectorForInstSecondRegime > 6) {
			
			IDsectorForInstSecondRegime = 1;
			
		}

		switch(IDsectorForInstSecondRegime) {
			
		case 1: return(new Vector2(Random.Range(-aRect, -aET/2), Random.Range(aEV/2, bRect)));
		case 2: return(new Vector2(Random.Range(aET/2, aRect), Random.Range(aER/2, bRect)));
		case 3: return(new Vector2(Random.Range(aEB/2, aRect), Random.Range(-bRect, -aER/2)));
		case 4: return(new Vector2(Random.Range(-aRect, -aEB/2), Random.Range(-bRect, -aEV/2)));
		default: return(new Vector2(Random.Range(-aRect+delta, aRect-delta), Random.Range(-bRect+delta, bRect-delta)));
			
		}

	}

	/// <summary>
	/// The count functions run in dependency order, because each split reads the total or partner
	/// count set just before it.
	/// </summary>
	public void InstantiateObjects(int IDlevel) {

		choiceRegimeOfInstantiate (IDlevel);
		countAllObstaclesFunc (IDlevel);
		countVeryPetitePlantsFunc (IDlevel);
		countStonesFunc (IDlevel);

		// When bonusAndScores.isSetNewCountOfHolders is true, the static countHolders already set
		// is kept rather than rolled from the level.
		if (!bonusAndScores.isSetNewCountOfHolders) {

			countHoldersFunc (IDlevel);

		}

		countBigPlantsFunc (IDlevel);
		countPetitePlantsFunc (IDlevel);
		countMansFunc (IDlevel);

		// Stones go first because the very small plant search checks positionsOfStones, holders
		// need both arrays, and placingMans reads the positions filled by the two plant passes.
		placingStones (IDlevel);
		placingVeryPetitePlants (IDlevel);
		placingHolders ();
		placingPetitePlants (IDlevel);
		placingBigPlants (IDlevel);
		placingMans ();

	}

	//*****************************************
	//Выбор режима генерации
	//0 - генерация в одной системе координат
	//1 - генерация в районах
	//*****************************************
	private void choiceRegimeOfInstantiate(int IDlevel) {

		//[1; 5] - всегда первый
		if(IDlevel <= 5) {
			isSecondRegimeInst = false;
		}

		//[6; 25] - и тот и тот
		if( (IDlevel > 5) && (IDlevel <= 25) ) {

			isSecondRegimeInst =  (Random.Range(0, 2) == 0) ? false : true;

		}

		//[26;inf] - и тот и тот
		if(IDlevel > 25) {

			// Integer Random.Range excludes its maximum, so (0, 2) returns 0 or 1 with equal odds.
			isSecondRegimeInst =  (Random.Range(0, 2) == 0) ? false : true;

		}

	}

	//Количество всех больших препятствий
	private void countAllObstaclesFunc(int IDlevel) {

		//[1; 8) -> id + 2
		if(IDlevel < 8) {

			allCountBigObj = 2 + IDlevel;
			
		}

		//[8; 30)-> 11
		else if(IDlevel < 30) {

			allCountBigObj = 11;

		}

		//[30; inf) -> 14
		else {
			allCountBigObj = 14;
		}
		//если стартовый уровень меньше 6, то спавнятся камни и кактусы
		//к которым добавляются лишь кактусы
		if(IDlevel < 6) {
			allCountPetiteObj = 2 + IDlevel;
		}
		//если больше или равно - камни и кактусы к которым
		//добавляются камни
		else {
			allCountPetiteObj = 8;
		}

	}

	private void countVeryPetitePlantsFunc(int IDlevel) {
		
		// The integer range excludes its maximum, so this yields 1 to total−2; a total of 8 gives
		// 1 to 6 very small plants, which leaves 2 to 7 stones.
		countVeryPetitePlants = Random.Range(1, allCountPetiteObj-1);
		
	}

	private void countStonesFunc(int IDlevel) {

		// Takes the remainder, so stones and very small plants always add up to allCountPetiteObj.
		countStones = allCountPetiteObj - countVeryPetitePlants;

	}

	private void countBigPlantsFunc(int IDlevel) {

		// The bound is exclusive again: a total of 11 (levels 8 to 29) gives 2 to 8 big plants
		// and, through countPetitePlantsFunc, 3 to 9 petite ones.
		countBigPlants = Random.Range(2, allCountBigObj-2);

	}

	private void countPetitePlantsFunc(int IDlevel) {
		
		countPetitePlants = allCountBigObj - countBigPlants;

	}

	//Количество человечков
	private void countMansFunc(int IDlevel) {

		//[1; 10) - id
		if(IDlevel < 10) {

			countMans = IDlevel;

		}

		//[10; 30) - 9
		else if(IDlevel < 30) {

			countMans = 9;

		}

		//[30; inf) - 11
		else {
		
			countMans = 11;

		}

	}

	//Количество держателей бонусов
	public static int countHoldersFunc(int IDlevel) {

		//Корректно - не больше 2-х одновременно
		if(IDlevel > 2) {
			
			//только первый
			if(IDlevel == 3) {
				
				countHolders = 1;
				
			}
			
			//[1-2]
			if(IDlevel > 3 && IDlevel <= 8) {
				
				// Random.Range(1, 3) returns 1 or 2 with equal odds, so these levels get one or
				// two holders, each half the time.
				countHolders = (Random.Range(1, 3) == 1) ? 1 : 2;
				
			}
			
			//только 1
			if(IDlevel > 8 && IDlevel <= 16) {
				
				countHolders = (Random.Range(1, 3) == 1) ? 1 : 1;
				
			}
			
			//только 1
			if(IDlevel > 16 && IDlevel <= 20) {
				
				countHolders = Random.Range(1, 2);
				
			}
			
			//[1-2]
			if(IDlevel > 20 && IDlevel <= 30) {
				
				// Random.Range(1, 5) returns 1 to 4, and only a 2 adds a second holder: a
				// one-in-four chance.
				countHolders = (Random.Range(1, 5) == 2) ? 2 : 1;
				
			}
			
			//обычно 2
			if(IDlevel > 30 && IDlevel <= 40) {
				
				countHolders = 2;
				
			}
			
			//обычно 1 большой
			if(IDlevel > 40) {
				
				countHolders = 1; 
				
			}

		}

		//Нет держателей
		else {

			countHolders = 0;

		}

		// The result is also kept in the static countHolders, which placingHolders reads.
		return countHolders;

	}

	//Позиция для нового обширного держателя
	private Vector2 searchPosForNewHolder() {

		// isPosFree is true while a collision is pending. Each pass checks very small plants, then
		// stones, against the 0.4 spacing and redraws on the first hit; it returns once a full
		// pass finds none. Both position arrays must already be filled, so this runs after
		// placingStones and placingVeryPetitePlants.
		Vector2 posInstant = randomPosFirstRegime ();

		//ищем свободную позицию для нового обширного держателя
		bool isPosFree = true;

		while(isPosFree) {

			isPosFree = false;

			//Проверяет, накладывается ли новый держатель на уже имеющиеся растения - необъемные
			for (int j = 0; j < countVeryPetitePlants; j++) {
				
				if((posInstant - positionsOfVeryPetitePlants[j]).sqrMagnitude < radiusOfStone) {
					
					isPosFree = true;
					
					posInstant = randomPosFirstRegime ();
					
					break;
					
				}
				
			}

			// After a redraw the stone check is skipped, so the new candidate is tested against
			// the plant list again first.
			if(isPosFree) {
				continue;
			}

			//Проверяет, накладывается ли новый держатель на уже имеющиеся препятствия-камни
			for (int j = 0; j < countStones; j++) {
				
				if((posInstant - positionsOfStones[j]).sqrMagnitude < radiusOfStone) {
					
					isPosFree = true;
					
					posInstant = randomPosFirstRegime ();
					
					break;
					
				}
				
			}
			
		}

		return posInstant;

	}

	private void placingHolders() {

		if (countHolders > 0) {
			
			//случайная ориентация
			var orientation = new Quaternion();

			// Each holder gets its own random rotation about z and a fresh collision-checked
			// position; holder positions are not stored.
			for (int i=0; i < countHolders; i++) {

				//задает случайное вращение
				orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
				
				//Создает новый держатель
				Instantiate (Holder, searchPosForNewHolder(), orientation);
				
			}
			
		}

	}

	private void placingBigPlants(int IDlevel) {

		if (countBigPlants > 0) {
			
			//создание массива позиций(для того, чтобы в них генерить людей)
			bigPlantsPositions = new Vector2[countBigPlants];

			// Uses prefab index 0 before GameController.idLevelForChangeToDesertSkin and 1 from
			// that level on, so each prefab array needs two entries.
			int IDtexture = (IDlevel < GameController.idLevelForChangeToDesertSkin) ? 0 : 1;
			
			//случайная ориентация
			var orientation = new Quaternion();
			
			for (int i=0; i < countBigPlants; i++) {
				
				//задает случайное вращение
				orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
				
				//Если это второй режим генерации, то ставит большое растение в специально выделенном секторе
				bigPlantsPositions[i] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
				
				//Создает новое большое растение
				Instantiate (BigPlant[IDtexture], bigPlantsPositions[i], orientation);

			}

		}
		
	}

	private void placingPetitePlants(int IDlevel) {
		
		if (countPetitePlants > 0) {
			
			//создание массива позиций(для того, чтобы в них генерить людей)
			petitePlantsPositions = new Vector2[countPetitePlants];

			int IDtexture = (IDlevel < GameController.idLevelForChangeToDesertSkin) ? 0 : 1;
			
			//случайная ориентация
			var orientation = new Quaternion();
			
			for (int i=0; i < countPetitePlants; i++) {
				
				//задает случайное вращение
				orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
				
				//Если это второй режим генерации, то ставит небольшое растение в специально выделенном секторе
				petitePlantsPositions[i] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
				
				//Создает новое небольшое растение
				Instantiate (PetitePlant[IDtexture], petitePlantsPositions[i], orientation);
				
			}
			
		}
		
	}

	private void placingMans() {
		
		// Splits countMans between plant kinds by the ratio of their counts: the kind with fewer
		// plants gets its truncated share and the other kind the remainder. For example, 9 men
		// with 6 big and 3 petite plants gives fProp 0.5, 4 men at petite plants (4.5 truncated)
		// and 5 at big ones.
		float fProp;
		int countPetiteMans,
		    countBigMans;

		if(bigPlantsPositions.Length > petitePlantsPositions.Length) {
			
			fProp = (float)petitePlantsPositions.Length / (float)bigPlantsPositions.Length;
			countPetiteMans = (int)(countMans * fProp);
			countBigMans = countMans - countPetiteMans;
			
		}
		else {
			
			fProp = (float)bigPlantsPositions.Length / (float)petitePlantsPositions.Length;
			countBigMans = (int)(countMans * fProp);
			countPetiteMans = countMans - countBigMans;
			
		}

		//случайная ориентация
		var orientation = new Quaternion();
		
		int i = 0;
		int j = 0;
		
		//Создание людей возле небольших растений
		while(i < countPetiteMans) {
			
			//задает случайное вращение
			orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
			
			//Создает человека - житель уровня
			if(j >= petitePlantsPositions.Length) {
				// Wraps round-robin when men outnumber plants of a kind, so 5 men over 3 plants
				// use plants 0, 1, 2, 0, 1.
				j = 0;
			}
			
			// Each man spawns exactly on a plant position; the Vector2 converts back to a Vector3
			// with z = 0.
			Instantiate(Man, petitePlantsPositions[j], orientation);
			
			i++;
			j++;
			
		}
		
		// Reset so the big-plant pass starts from the first big plant.
		i = 0;
		j = 0;
		
		//Создание людей возле больших растений
		while(i < countBigMans) {
			
			//задает случайное вращение
			orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
			
			//Создает человека - житель уровня
			if(j >= bigPlantsPositions.Length) {
				j = 0;
			}
			
			Instantiate(Man, bigPlantsPositions[j], orientation);
			
			i++;
			j++;
			
		}

	}

	private void searchPosForNewStone(int ID) {
	
		//Если это прогулка внутри какого-либо района, то ставит камень внутри специально выделенного сектора
		positionsOfStones[ID] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
		
		// isPosFree is true while a collision is pending. Only slots 0 to ID−1 are compared,
		// because placingStones calls this in increasing ID order and later slots are still empty.
		bool isPosFree = true;
		
		while(isPosFree) {
			
			isPosFree = false;
			
			//Проверяет, накладывается ли новый камень на предыдущие созданные
			for (int j = 0; j < ID; j++) {
				
				if((positionsOfStones[ID] - positionsOfStones[j]).sqrMagnitude < radiusOfStone) {
					
					isPosFree = true;
					
					//Если это прогулка внутри какого-либо района, то ставит камень внутри специально выделенного сектора
				    positionsOfStones[ID] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
					
					// The break restarts the scan from stone 0, because the new candidate may
					// collide with a stone already passed.
					break;
					
				}
				
			}
			
		}

	}

	private void placingStones(int IDlevel) {
		
		if (countStones > 0) {
			
			//создание массива позиций камней
			positionsOfStones = new Vector2[countStones];

			int IDtexture = (IDlevel < GameController.idLevelForChangeToDesertSkin) ? 0 : 1;
			
			//случайная ориентация
			var orientation = new Quaternion();
			
			for (int i=0; i < countStones; i++) {
				
				//задает случайное вращение
				orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
				
				// Slot i is settled before the next search, so the following stone is checked
				// against it.
				searchPosForNewStone(i);
				
				//Создает новый камень
				Instantiate(Stone[IDtexture], positionsOfStones[i], orientation);
				
			}
			
		}

	}

	private void searchPosForNewPetitePlant(int ID) {
		
		//Если это прогулка внутри какого-либо района, то ставит кактус внутри специально выделенного сектора
		positionsOfVeryPetitePlants[ID] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
		
		// Uses the same retry scheme as the stone search, but a candidate must clear earlier very
		// small plants and then every stone, so positionsOfStones must be filled first.
		bool isPosFree = true;
		
		while(isPosFree) {
			
			isPosFree = false;
			
			//Проверяет, накладывается ли новый кактус на предыдущие созданные
			for (int j = 0; j < ID; j++) {
				
				if((positionsOfVeryPetitePlants[ID] - positionsOfVeryPetitePlants[j]).sqrMagnitude < radiusOfStone) {
					
					isPosFree = true;
					
					//Если это прогулка внутри какого-либо района, то ставит кактус внутри специально выделенного сектора
					positionsOfVeryPetitePlants[ID] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
					
					break;
					
				}
				
			}

			if(isPosFree) {
				continue;
			}

			//Проверяет, накладывается ли новый кактус на созданные камни
			for (int j = 0; j < countStones; j++) {
				
				if((positionsOfVeryPetitePlants[ID] - positionsOfStones[j]).sqrMagnitude < radiusOfStone) {
					
					isPosFree = true;
					
					//Если это прогулка внутри какого-либо района, то ставит кактус внутри специально выделенного сектора
					positionsOfVeryPetitePlants[ID] = isSecondRegimeInst ? randomPosSecondRegime() : randomPosFirstRegime();
					
					break;
					
				}
				
			}
			
		}
		
	}
	
	private void placingVeryPetitePlants(int IDlevel) {
		
		if (countVeryPetitePlants > 0) {
			
			//создание массива позиций кактусов
			positionsOfVeryPetitePlants = new Vector2[countVeryPetitePlants];

			int IDtexture = (IDlevel < GameController.idLevelForChangeToDesertSkin) ? 0 : 1;
			
			//случайная ориентация
			var orientation = new Quaternion();
			
			for (int i=0; i < countVeryPetitePlants; i++) {
				
				//задает случайное вращение
				orientation.eulerAngles = new Vector3 (0, 0, Random.Range(0f, 360f));
				
				searchPosForNewPetitePlant(i);
				
				//Создает новый кактус
				Instantiate(VeryPetitePlant[IDtexture], positionsOfVeryPetitePlants[i], orientation);
				
			}
			
		}
		
	}

	//Создает белые точки в углах ячеек для визуального отображения
	//количества ячеек на экране
	private void placingWhiteCircles() {
		
		int countOnWidth = 10,
			countOnHeight = 10;
		
		//ширина и высота ячейки сетки
		float width=levelScreenDensity.widthLevel/countOnWidth,
			  height=levelScreenDensity.heightLevel/countOnHeight;

		//половина ширины и высоты (прибавляются для смещения точек в углы
		//четвертинок клеточки)
		float halfWidth=width/2,
			  halfHeight=height/2;

		//координаты х и y
		Vector3 xycor=new Vector3(-(levelScreenDensity.widthLevel/2)+halfWidth
						    ,-levelScreenDensity.heightLevel+halfHeight, 0);

		Vector3 pos = new Vector3(0, 0, 0);

		//Создает точки по координатам
		for(int i=0; i<countOnWidth; i++) {
			
			xycor.y=-bRect+halfHeight;
			
			for(int j=0; j<countOnHeight; j++) {

				pos.Set(xycor.x + Random.Range(-halfWidth, halfWidth), 
				        xycor.y + Random.Range(-halfHeight, halfHeight), 0);
				
				Instantiate(WhiteCircle, pos, Quaternion.identity);
				
				xycor.y+=height;

			}
			
			xycor.x+=width;
			
		}
		
	}

	/// <summary>
	/// Joins the four points in order and closes back to the first, so they must be given in
	/// winding order.
	/// </summary>
	private void DrawRect(Vector3[] points) 
	{
		
		//собственно отрисовка
		Gizmos.DrawLine(points[0], points[1]);
		Gizmos.DrawLine(points[1], points[2]);
		Gizmos.DrawLine(points[2], points[3]);
		Gizmos.DrawLine(points[3], points[0]);
		
	}

	public void OnDrawGizmos() {
		
		//1 фигура
		pointsToDraw[0].Set(-aRect, -bRect, 1);
		// Lower-left block: from the outer corner along the bottom edge to the horizontal entrance
		// half-width, up to the inner corner at the vertical half-width, then back to the left
		// wall; z stays 1.
		pointsToDraw[1].Set(-aEntrGoriz/2.0f, -bRect, 1);
		pointsToDraw[2].Set(-aEntrGoriz/2.0f, -aEntrVert/2.0f, 1);
		pointsToDraw[3].Set(-aRect, -aEntrVert/2.0f, 1);
		
		DrawRect(pointsToDraw);
		
		//2 фигура
		for(int i = 0; i < 4; i++) {
			
			// The flips change pointsToDraw in place, each building on the last: this y flip gives
			// the upper-left block, the x flip the upper-right, and the final y flip the
			// lower-right.
			pointsToDraw[i].y = -pointsToDraw[i].y;
			
		}
		
		DrawRect(pointsToDraw);
		
		//3 фигура
		for(int i = 0; i < 4; i++) {
			
			pointsToDraw[i].x = -pointsToDraw[i].x;
			
		}
		
		DrawRect(pointsToDraw);
		
		//4 фигура
		for(int i = 0; i < 4; i++) {
			
			pointsToDraw[i].y = -pointsToDraw[i].y;
			
		}
		
		DrawRect(pointsToDraw);

	}
	
}
