/*
 * Holds the game's fixed table of teams as static data and builds a sorted summary of it. Teams is
 * filled once, when the class is first used, from literal entries. Each entry passes a level
 * constant or 0, a display name, Unity Color32 values with integers between them, a
 * DEFS.LANGUAGES_AVAILABLE value and a flag. Sort copies m_iPrice, m_eCountry, m_bIsPremium and
 * the array position of every Team into the shared TeamsShort array, then orders that array.
 * TeamsShort holds only default elements until Sort runs, so code that reads it depends on Sort
 * having been called first. DefaultTeam sits outside Teams and never enters TeamsShort.
 */
using UnityEngine;
using System;

//--------------------------------------------------
// TEAMS DEFINITIONS
//--------------------------------------------------
public static class DEFS_TEAMS
{
	private static int LEVEL00 =  1000;
	private static int LEVEL01 =  2000;
	private static int LEVEL02 =  3000;
	private static int LEVEL03 =  4000;
	private static int LEVEL04 =  5000;
	private static int LEVEL05 =  6000;
	private static int LEVEL06 =  7000;
	private static int LEVEL07 =  8000;
	private static int LEVEL08 =  9000;
	private static int LEVEL09 = 10000;
	
	//--------------------------------------------------
	// DON'T MODIFY THIS (FIRST TEAM, DEFAULT TEAM)!!!
	//--------------------------------------------------
	public static Team DefaultTeam = new Team
	(
		1, 
		"None", 
		new Color32(213,213,213, 255), 	// col 0
		0,
		new Color32(255,255,255, 255), 	// col 1
		0, 
		new Color32(255,255,255, 255), 	// col 2
		0, 
		new Color32(255,255,255, 255), 	// col 3 
		new Color32(148,148,148, 255), 	// col 4
		new Color32(215,215,215, 255), 	// col 5
		DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, 
		false
	);
	
	//--------------------------------------------------
	// The index of the array below is the index of an international array
	// All the gameplay logic will be always make with the index of "Teams" array.
	//--------------------------------------------------
	public static TeamsShort[] TeamsShort = new TeamsShort[103]; // Don't modifye this
	public static Team[] Teams = new Team[]
	{
		// LEVEL 00 TEAMS----
/* 1*/	new Team(0, "Heerenveen", 	new Color32( 255, 255, 255, 255), 	 9, new Color32( 255, 255, 255, 255), 	16, new Color32( 255, 255, 255, 255), 	 0, new Color32( 255, 255, 255, 255), 	new Color32( 81, 128, 201, 255), 	new Color32( 255, 255, 255, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, true),	// sTEAM_HEERENVEEN
/* 2*/	new Team(0, "Salzburg", 	new Color32( 255, 255, 255, 255), 	 9, new Color32( 255, 255, 255, 255), 	17, new Color32( 255, 255, 255, 255),	 0, new Color32( 255, 255, 255, 255), 	new Color32( 255, 255, 255, 255), 	new Color32( 237, 48, 48, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, true),	// sTEAM_SALZBURG
/* 3*/	new Team(0, "Pumas", 		new Color32( 255, 255, 255, 255), 	 9, new Color32( 255, 255, 255, 255), 	18, new Color32( 255, 255, 255, 255),	 0, new Color32( 255, 255, 255, 255), 	new Color32( 197, 149, 68, 255), 	new Color32( 255, 255, 255, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, true),	// sTEAM_PUMAS

		// LEVEL 06 TEAMS----
/* 4*/	new Team(LEVEL06, "Arsenal", 		new Color32( 241, 39, 39, 255), 		 9, new Color32( 255,255,255,255), 	 6, new Color32( 29,25,74,255), 		 	0, new Color32(255,255,255,255), 		new Color32( 255,255,255,255), 	new Color32( 255,255,255,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_ARENAL

		// LEVEL 04 TEAMS----
/* 5*/	new Team(LEVEL04, "Aston Villa", 		new Color32( 149, 29, 62, 255), 		 9, new Color32( 94, 172, 203, 255), 	 6, new Color32( 94, 172, 203, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(94, 172, 203,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_AV_VILLA

		// LEVEL 01 TEAMS----
/* 6*/	new Team(LEVEL01, "Crystal Palace", 		new Color32( 215, 19, 19, 255), 		 9, new Color32( 36, 78, 198,255),		 	 5, new Color32( 36, 78, 198,255), 		 	 6, new Color32(251,255,  0,255), 	new Color32(36, 78,198,255), 	new Color32(36, 78,198,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_C_PALACE

		// LEVEL 08 TEAMS----
/* 7*/	new Team(LEVEL08, "Chelsea", 		new Color32( 25, 19, 215, 255), 	 6, new Color32(245,248,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(25,19, 215,255), 	new Color32(255,255,255,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_CHELSEA

		// LEVEL 09 TEAMS----
/* 8*/	new Team(LEVEL09, "M.United", 		new Color32( 215, 19, 19, 255), 	 6, new Color32( 0, 0, 0, 255), 		 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(37, 37, 37, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_B_M_YOUNG

		// LEVEL 08 TEAMS----
/* 9*/	new Team(LEVEL08, "M.City", 		new Color32( 168, 222, 255, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_MANCITY

		// LEVEL 09 TEAMS----
/*10*/	new Team(LEVEL09, "Liverpool", 		new Color32( 255, 0, 47, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,0 ,47,255), 	new Color32(255,0 ,47,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_LIVERPOOL
		
		// LEVEL 06 TEAMS----
/*11*/	new Team(LEVEL06, "Everton", 		new Color32( 17, 0, 230, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(17, 0, 230, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_EVERTON

		// LEVEL 07 TEAMS----
/*12*/	new Team(LEVEL07, "Tottenham ", 	new Color32( 255, 255, 255, 255), 	 6, new Color32( 0, 0, 71, 255), 		 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(0 ,0 ,71,255), 	new Color32(0 ,0 , 71,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_T_HOTSPUR

		// LEVEL 03 TEAMS----
/*13*/	new Team(LEVEL03, "Southampton", 		new Color32( 240, 40, 40, 255), 	 6, new Color32(255, 255, 255,255), 	 9, new Color32( 255, 255, 255,255), 		 0, new Color32(255,255,255,255), 	new Color32(240 ,40 ,40,255), 	new Color32(240 ,40 , 40,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_S_TON

		// LEVEL 03 TEAMS----
/*14*/	new Team(LEVEL03, "Stoke City", 		new Color32( 240, 40, 40, 255), 	 6, new Color32( 255, 255, 255,255), 	 14, new Color32( 255, 255, 255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_STOKE_C

		// LEVEL 05 TEAMS----
/*15*/	new Team(LEVEL05, "Newcastle", 		new Color32( 44, 44, 44, 255), 	 6, new Color32(255,255,255,255), 	 14, new Color32( 255, 255, 255,255), 		 8, new Color32(255,255,255,255), 	new Color32(45  ,45  ,45 ,255), 	new Color32(45  ,45 , 45,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_N_CASTLE

		// LEVEL 04 TEAMS----
/*16*/	new Team(LEVEL04, "Swansea", 			new Color32( 255, 255, 255, 255), 	 9, new Color32(29,29,29,255), 		 0, new Color32( 255, 255, 255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255,255,255,255), 	new Color32(255, 255, 255, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_SWANSEA
		
		// LEVEL 04 TEAMS----
/*17*/	new Team(LEVEL04, "Sunderland", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(204,6, 6,255), 	 0, new Color32( 255, 255, 255,255), 		 0, new Color32(255,255,255,255), 	new Color32(29 ,29 , 29 ,255), 	new Color32(29, 29,29 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_SUNDERLAND

		// LEVEL 02 TEAMS----
/*18*/	new Team(LEVEL02, "Hull City", 			new Color32( 238, 174, 8, 255), 	 14, new Color32(30 ,30 , 30 ,255), 	 9, new Color32( 30, 30, 30,255), 		 0, new Color32(255,255,255,255), 	new Color32(30 ,30 , 30,255), 	new Color32(238, 174, 8 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_HULL

		// LEVEL 01 TEAMS----
/*19*/	new Team(LEVEL01, "WBA", 			new Color32( 255, 255, 255, 255), 	 14, new Color32(60 ,60 , 140 ,255), 	 9, new Color32( 60, 60, 140,255), 		 0, new Color32(255,255,255,255), 	new Color32(60 ,60 , 140,255), 	new Color32(255, 255, 255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_WBA

		// LEVEL 01 TEAMS----
/*20*/	new Team(LEVEL01, "Norwich", 			new Color32( 255, 249, 71, 255), 	 9, new Color32(42, 144, 85,255), 	 6, new Color32( 42, 144, 85,255), 		 0, new Color32(255,255,255,255), 	new Color32(42 ,144 , 85,255), 	new Color32(255, 249, 71, 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_NORWICH

		// LEVEL 00 TEAMS----
/*21*/	new Team(LEVEL00, "Fulham", 			new Color32( 255, 255, 255, 255), 	 6, new Color32(30 ,30 , 30 ,255), 	 0, new Color32( 255, 255, 255,255), 		 0, new Color32(255,255,255,255), 	new Color32(30 ,30 , 30,255), 	new Color32(255, 255, 255, 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_FULHAM

		// LEVEL 00 TEAMS----
/*22*/	new Team(LEVEL00, "Cardiff", 			new Color32( 255, 0, 0, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255, 255), 	new Color32(255,0 ,0 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_CARDIFF


		// LEVEL 08 TEAMS----
/*23*/	new Team(LEVEL08, "At.Madrid", 			new Color32( 255, 255, 255, 255), 	 14, new Color32(230 ,0, 0 ,255), 	 9, new Color32( 230, 0, 0,255), 		 6, new Color32(0  ,10, 229,255), 	new Color32(0 ,10 , 220,255), 	new Color32(230, 0, 0 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ATLET_MAD

		// LEVEL 09 TEAMS----
/*24*/	new Team(LEVEL09, "Barcelona", 			new Color32( 3, 3, 160, 255), 	 14, new Color32(206 ,0, 0 ,255), 	 6, new Color32( 225,228,0,255), 		 0, new Color32(255,255,255,255), 	new Color32(3 ,3 , 160,255), 	new Color32(3 , 3,160 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_F_C_BAR

		// LEVEL 09 TEAMS----
/*25*/	new Team(LEVEL09, "R. Madrid", 		new Color32( 255, 255, 255, 255), 	 6, new Color32(228,183,0 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255, 255, 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_RMADRID
		
		// LEVEL 08 TEAMS----
/*26*/	new Team(LEVEL08, "Athletic", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(240 ,0, 0 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(20 ,20 , 24 ,255), 	new Color32( 20, 20,20 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ATLET_BCO
		
		// LEVEL 08 TEAMS----
/*27*/	new Team(LEVEL08, "Sevilla", 			new Color32( 255, 255, 255, 255), 	 6, new Color32(240 ,0, 0 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 20, 20,20 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_SEVILLA

		// LEVEL 05 TEAMS----
/*28*/	new Team(LEVEL05, "Villarreal", 		new Color32( 250, 250, 40, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(250 ,250 , 40,255), 	new Color32( 250, 250,40 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_VILLARREAL

		// LEVEL 06 TEAMS----
/*29*/	new Team(LEVEL06, "R.Sociedad", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(65 ,89, 255 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 65, 89,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_R_SOCIE

		// LEVEL 06 TEAMS----
/*30*/	new Team(LEVEL06, "Valencia", 		new Color32( 255, 255, 255, 255), 	 6, new Color32(255,110, 0 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(30 ,30 , 30,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_VALENCIA

		// LEVEL 05 TEAMS----
/*31*/	new Team(LEVEL05, "Celta", 		new Color32( 138, 226, 255, 255), 	 6, new Color32(30 ,30 , 30 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_CELTA

		// LEVEL 04 TEAMS----
/*32*/	new Team(LEVEL04, "Levante", 		new Color32( 58, 114, 247, 255), 	 14, new Color32(211,23, 23,255), 	 6, new Color32( 58,114,247,255), 		 0, new Color32(255,255,255,255), 	new Color32(58 ,114 , 247 ,255), 	new Color32( 58, 114, 247 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_LEBANTE


		// LEVEL 04 TEAMS----
/*33*/	new Team(LEVEL04, "Malaga", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(56, 164, 255,255), 	 9, new Color32( 56, 164,255,255), 		 6, new Color32(56, 53,99,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255, 255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_MALAGA

		// LEVEL 03 TEAMS----
/*34*/	new Team(LEVEL03, "Rayo", 		new Color32( 255, 255, 255, 255), 	 10, new Color32(255,0, 0 ,255), 	 6, new Color32( 255,0, 0 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_RAYO

		// LEVEL 04 TEAMS----
/*35*/	new Team(LEVEL04, "Getafe", 		new Color32( 66, 66, 255, 255), 	 6, new Color32(255,131, 0 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(66 ,66 , 255,255), 	new Color32( 66, 66,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_GETAFE

		// LEVEL 05 TEAMS----
/*36*/	new Team(LEVEL05, "Espanyol", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(57, 70 ,210, 255), 	 6, new Color32( 57,70 ,210,255), 		 0, new Color32(255,255,255,255), 	new Color32(57 ,70 , 210 ,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ESPANOL

		// LEVEL 04 TEAMS----
/*37*/	new Team(LEVEL04, "Granada", 		new Color32( 255, 255, 255, 255), 	 13, new Color32(225, 33 ,33, 255), 	 6, new Color32( 225,33 ,33,255), 		 0, new Color32(255,255,255,255), 	new Color32(57 ,70 , 210 ,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_GRANADA

		// LEVEL 03 TEAMS----
/*38*/	new Team(LEVEL03, "Elche", 		new Color32( 255, 255, 255, 255), 	 12, new Color32(41,155,70 ,255), 	 6, new Color32( 41,155,70 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ELX_CF

		// LEVEL 01 TEAMS----
/*39*/	new Team(LEVEL01, "Almeria", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(225, 16, 16 ,255), 	 6, new Color32( 225,16, 16 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(225,16 , 16 ,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ALMERIA

		// LEVEL 00 TEAMS----
/*40*/	new Team(LEVEL00, "Osasuna", 		new Color32( 189, 0, 0, 255), 	 6, new Color32(33,20,86 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(30 ,20 , 86 ,255), 	new Color32( 30, 20,86 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_OSASUNA

		// LEVEL 00 TEAMS----
/*41*/	new Team(LEVEL00, "Valladolid", 		new Color32( 255, 255, 255, 255), 	 15, new Color32(123,100,220 ,255), 	 9, new Color32( 123,100,220 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 255, 255,255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_VALLADOLID

		// LEVEL 00 TEAMS----
/*42*/	new Team(LEVEL00, "Betis", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(8,163,54 ,255), 	 9, new Color32( 8,163,54 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255 ,255 , 255,255), 	new Color32( 8, 163,54 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_R_RBETIS		

		// LEVEL 09 TEAMS----
/*43*/	new Team(LEVEL09, "Juventus", 		new Color32(255, 255, 255, 255), 	 14, new Color32(48,48,48 ,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_JUVENTUS

		// LEVEL 09 TEAMS----
/*44*/	new Team(LEVEL09, "Roma", 		new Color32(189, 29, 51, 255), 	 6, new Color32(255,164,1,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 , 255), 	new Color32(189, 29, 51 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_ROMA

		// LEVEL 08 TEAMS----
/*45*/	new Team(LEVEL08, "Napoli", 		new Color32(94, 180, 232, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(94, 189, 232, 255), 	new Color32(94, 189, 232 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_NAPOLI

		// LEVEL 08 TEAMS----
/*46*/	new Team(LEVEL08, "Fiorentina", 		new Color32(102, 68, 234, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32(255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(102, 68, 234, 255), 	new Color32(102, 68, 234 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_FIORENTINA

		// LEVEL 07 TEAMS----
/*47*/	new Team(LEVEL07, "Inter", 		new Color32(40, 52, 138, 255), 	 14, new Color32(20,20,20 ,255), 	 9, new Color32( 20,20,20 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(20, 20, 20,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_INTER

		// LEVEL 06 TEAMS----
/*48*/	new Team(LEVEL06, "Parma", 		new Color32(255, 255, 255, 255), 	 15, new Color32(20,20,20 ,255), 	 12, new Color32( 20,20,20 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_PARMA

		// LEVEL 06 TEAMS----
/*49*/	new Team(LEVEL06, "Torino", 		new Color32(120, 0, 0, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(120, 0, 0,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_TORINO


		// LEVEL 06 TEAMS----
/*50*/	new Team(LEVEL06, "Milan", 		new Color32(30, 30, 30, 255), 	 14, new Color32(230, 0, 0 ,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(30, 30, 30,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_ACMILAN

		// LEVEL 05 TEAMS----
/*51*/	new Team(LEVEL05, "Lazio", 		new Color32(168, 247, 255, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_LAZIO

		// LEVEL 04 TEAMS----
/*52*/	new Team(LEVEL04, "Verona", 		new Color32(31, 44, 183, 255), 	 15, new Color32(228, 205, 74 ,255), 	 6, new Color32( 31,44,183,255), 		 0, new Color32(255,255,255,255), 	new Color32(31, 44, 183 ,255), 	new Color32(31, 44, 183,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_VERONA

		// LEVEL 04 TEAMS----
/*53*/	new Team(LEVEL04, "Atalanta", 		new Color32(42, 53, 166, 255), 	 14, new Color32(30,30,30 ,255), 	 9, new Color32( 30,30,30 ,255), 		 6, new Color32( 30,30,30,255), 	new Color32(30, 30, 30 ,255), 	new Color32(30, 30, 30,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_ATALANTA

		// LEVEL 04 TEAMS----
/*54*/	new Team(LEVEL04, "Sampdoria", 		new Color32(21, 39, 223, 255), 	 12, new Color32(255,255,255,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_SAMPDORIA

		// LEVEL 03 TEAMS----
/*55*/	new Team(LEVEL03, "Udinese", 		new Color32(255, 255, 255, 255), 	 14, new Color32(30,30,30 ,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(30, 30, 30 ,255), 	new Color32(30, 30, 30,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_UDINESE

		// LEVEL 03 TEAMS----
/*56*/	new Team(LEVEL03, "Genoa", 		new Color32(208, 53, 53, 255), 	 5, new Color32(37, 31, 118,255), 	 9, new Color32( 37,31,118,255), 		 8, new Color32( 208,53,53 ,255), 	new Color32(37, 31, 118 ,255), 	new Color32(37, 31, 118,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_GENOA

		// LEVEL 02 TEAMS----
/*57*/	new Team(LEVEL02, "Cagliari", 		new Color32(238, 12, 12, 255), 	 5, new Color32(9, 2, 110,255), 	 9, new Color32( 10,2,111,255), 		 8, new Color32(238,12,12,255), 	new Color32(10, 2, 111 ,255), 	new Color32(10, 2, 111,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_CAGLIARI

		// LEVEL 02 TEAMS----
/*58*/	new Team(LEVEL02, "Chievo", 		new Color32(253, 231, 57, 255), 	 9, new Color32(9, 2, 110,255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(253, 231, 57, 255), 	new Color32(253, 231, 57 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_CHIEVO

		// LEVEL 01 TEAMS----
/*59*/	new Team(LEVEL01, "Sassuolo", 		new Color32(86, 163, 96, 255), 	 14, new Color32(30, 30, 30 ,255), 	 9, new Color32( 30,30,30 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(30, 30, 30 ,255), 	new Color32(30, 30, 30,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_SASSUOLO

		// LEVEL 00 TEAMS----
/*60*/	new Team(LEVEL00, "Catania", 		new Color32(57, 179, 228, 255), 	 14, new Color32(249,5,5 ,255), 	 0, new Color32( 255, 255,255 , 255), 		 0, new Color32(255,255,255,255), 	new Color32(57, 179, 228 ,255), 	new Color32(30, 30, 30 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_CATANIA

		// LEVEL 00 TEAMS----
/*61*/	new Team(LEVEL00, "Bologna", 		new Color32(0, 5, 114, 255), 	 5, new Color32(131, 0, 0 ,255), 	 8, new Color32( 0, 5, 114, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255,255 , 255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_BOLOGNA

		// LEVEL 00 TEAMS----
/*62*/	new Team(LEVEL00, "Livorno", 		new Color32(93, 26, 30, 255), 	 6, new Color32(30,30,30,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(93 ,26 , 39 ,255), 	new Color32( 96, 23, 39, 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_LIVORNO

		// LEVEL 09 TEAMS----
/*63*/	new Team(LEVEL09, "Bayern", 		new Color32( 240, 20, 20, 255), 	 14, new Color32(0, 0, 240, 255), 	 6, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 0, 0 , 255), 	new Color32(255, 255, 255 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_BAYERN

		// LEVEL 08 TEAMS----
/*64*/	new Team(LEVEL08, "Borussia", 		new Color32( 250, 250, 0, 255), 	 9, new Color32(20, 20, 20, 255), 	 6, new Color32( 20,20,20,255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 , 255), 	new Color32(250, 250, 0 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_ITALY , false),	// sTEAM_B_DORTMUND

		// LEVEL 07 TEAMS----
/*65*/	new Team(LEVEL07, "Schalke", 		new Color32(0, 30, 230, 255), 	 0, new Color32(255,255,255,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 , 255), 	new Color32(0, 30, 230 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_ITALY , false),	// sTEAM_SHALKE

		// LEVEL 06 TEAMS----
/*66*/	new Team(LEVEL06, "Leverkusen", 		new Color32(190, 0, 0, 255), 	 6, new Color32(20, 20, 20 ,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(190, 0, 0 ,255), 	new Color32(190, 0, 0,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_BAYERLEVER

		// LEVEL 05 TEAMS----
/*67*/	new Team(LEVEL05, "Wolfsburgo", 		new Color32(65, 215, 70, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(65, 215, 70 ,255), 	new Color32(65, 215, 70 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_WOLSBURG

		// LEVEL 09 TEAMS----
/*68*/	new Team(LEVEL09, "PSG", 		new Color32(0, 0, 150, 255), 	 14, new Color32(0, 0, 75, 255), 	 15, new Color32( 200, 0, 0, 255), 		 0, new Color32(255,255,255,255), 	new Color32(0, 0, 150 , 255), 	new Color32(0, 0, 150 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_PSG

		// LEVEL 06 TEAMS----
/*69*/	new Team(LEVEL06, "Monaco", 		new Color32(255, 255, 255, 255), 	 3, new Color32(220, 45, 45 ,255), 	 6, new Color32( 2,0, 67, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_ITALY, false),	// sTEAM_MONACO

		// LEVEL 07 TEAMS----
/*70*/	new Team(LEVEL07, "Lille", 		new Color32(240, 0, 0, 255), 	 6, new Color32(0, 0, 50, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(0, 0, 50 , 255), 	new Color32(0, 0, 50 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_LILLE

		// LEVEL 06 TEAMS----
/*71*/	new Team(LEVEL06, "Saint-Etienne", 		new Color32(0, 190, 25, 255), 	 6, new Color32(255,255,255,255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255, 255), 	new Color32(0, 190, 25 , 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_STETIENE

		// LEVEL 05 TEAMS----
/*72*/	new Team(LEVEL05, "O. Lyon", 		new Color32(255, 255, 255, 255), 	 13, new Color32(235, 235, 235 , 255), 	 6, new Color32( 200, 0, 0 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 , 255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_LYONAS

		// LEVEL 09 TEAMS----
/*73*/	new Team(LEVEL09, "Standard Liege", 		new Color32(255, 40, 40, 255), 	 6, new Color32(235, 235, 235 , 255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 40, 40 , 255), 	new Color32(255, 40, 40 , 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_STANLIEGE

		// LEVEL 08 TEAMS----
/*74*/	new Team(LEVEL08, "Brugge", 		new Color32(0, 5, 30, 255), 	 14, new Color32(40, 70, 170, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(0, 5, 30, 255), 	new Color32(0, 5, 30, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_CRAUBRUGE

		// LEVEL 07 TEAMS----
/*75*/	new Team(LEVEL07, "Anderlecht", 		new Color32(75, 0, 125, 255), 	 6, new Color32(255, 255, 255, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(75, 0, 125, 255), 	new Color32(75, 0, 125, 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_ANDERLECHT

		// LEVEL 06 TEAMS----
/*76*/	new Team(LEVEL06, "Zulte-Waregem", 		new Color32(125, 0, 50, 255), 	 13, new Color32(150, 0, 50 , 255), 	 6, new Color32( 255,247,0,255), 		 0, new Color32(255,255,255,255), 	new Color32(125, 0, 50 , 255), 	new Color32(125, 0, 50 , 255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_WAREGEM

		// LEVEL 05 TEAMS----
/*77*/	new Team(LEVEL05, "Lokeren", 		new Color32(255, 255, 255, 255), 	 8, new Color32(225, 225, 0 ,255), 	 6, new Color32( 0, 0, 30,255), 		 0, new Color32(255,255,255,255), 	new Color32(0, 0, 30 , 255), 	new Color32(225, 225, 50,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH, false),	// sTEAM_LOKEREN

		// LEVEL 09 TEAMS----
/*78*/	new Team(LEVEL09, "Olympiakos", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(255, 50, 50, 255), 	 6, new Color32( 255,50, 50, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 50, 50 ,255), 	new Color32(255, 50, 50 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_GREEK, false),	// sTEAM_OLYMPIAKOS

		// LEVEL 06 TEAMS----
/*79*/	new Team(LEVEL06, "PAOK", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(40, 40, 40 ,255), 	 6, new Color32( 255,255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(40, 40, 40 ,255), 	new Color32(40, 40, 40 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_GREEK, false),	// sTEAM_PAOK

		// LEVEL 06 TEAMS----
/*80*/	new Team(LEVEL06, "Atromitos", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(30, 30, 255, 255), 	 9, new Color32( 30,30, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(30, 30, 255 ,255), 	new Color32(30, 30, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_GREEK, false),	// sTEAM_ATROMITOS

		// LEVEL 07 TEAMS----
/*81*/	new Team(LEVEL07, "Panathinaikos", 		new Color32( 255, 255, 255, 255), 	 13, new Color32(0, 120, 20 ,255), 	 9, new Color32( 0,120, 20 ,255), 		 6, new Color32(255,255, 255, 255), 	new Color32(0, 120, 25 ,255), 	new Color32(0, 120, 25 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_GREEK, false),	// sTEAM_PANATHINAIKOS

		// LEVEL 05 TEAMS----
/*82*/	new Team(LEVEL05, "Asteras", 		new Color32( 0, 0, 120, 255), 	 1, new Color32(249, 242, 0, 255), 	 0, new Color32( 255, 255, 255, 255), 		 0, new Color32(255,255,255,255), 	new Color32(0, 0, 120 , 255), 	new Color32(0, 0, 120, 255),	 DEFS.LANGUAGES_AVAILABLE.LNG_GREEK, false),	// sTEAM_ASTERAS

/*83*/	new Team(LEVEL09, "Ajax", 		new Color32( 255, 255, 255, 255), 	 15, new Color32(250, 0, 20, 255), 	 6, new Color32( 250,0, 20, 255), 			 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DUTCH, false),	// sTEAM_AJAX

		// LEVEL 08 TEAMS----
/*84*/	new Team(LEVEL08, "Feyenoord", 		new Color32( 255, 255, 255, 255), 	 5, new Color32(250, 0,20 , 255), 	 6, new Color32( 250,0,20 , 255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(20, 20, 20 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DUTCH, false),	// sTEAM_FEYENOORD

		// LEVEL 06 TEAMS----
/*85*/	new Team(LEVEL06, "Twente", 		new Color32( 250, 0, 20, 255), 	 6, new Color32(255, 255,255 ,255), 	 0, new Color32( 255,255,255 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(250, 0, 20 ,255), 	new Color32(250, 0, 20 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DUTCH, false),	// sTEAM_TVENTE

		// LEVEL 07 TEAMS----
/*86*/	new Team(LEVEL07, "PSV", 		new Color32( 250, 0, 20, 255), 	 6, new Color32(255, 255,255 ,255), 	 0, new Color32( 255,255,255 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DUTCH, false),	// sTEAM_PSV

		// LEVEL 05 TEAMS----
/*87*/	new Team(LEVEL05, "Vitesse", 		new Color32( 230, 210, 0, 255), 	 14, new Color32(20,20,20 ,255), 	 6, new Color32( 20,20,20 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DUTCH, false),	// sTEAM_VITESSEAS

		// LEVEL 08 TEAMS----
/*88*/	new Team(LEVEL08, "Benfica", 		new Color32( 230, 0, 0, 255), 	 6, new Color32(20,20,20 ,255), 	 6, new Color32( 20, 20,20 ,255), 			 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(230, 0, 0 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_BETTO

		// LEVEL 08 TEAMS----
/*89*/	new Team(LEVEL08, "Sporting", 		new Color32( 255, 255, 255, 255), 	 13, new Color32(0,161, 81 ,255), 	 6, new Color32( 20,20,20 ,255), 			 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(20, 20, 20 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_SPORTING

		// LEVEL 07 TEAMS----
/*90*/	new Team(LEVEL07, "Porto", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(0, 70, 160 ,255), 	 6, new Color32( 20, 20,20 ,255), 			 9, new Color32(0, 70, 160 ,255), 	new Color32(0, 70, 160 ,255), 	new Color32(0, 70, 160 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_PORTO

		// LEVEL 06 TEAMS----
/*91*/	new Team(LEVEL06, "Rangers", 		new Color32(0, 70, 160 ,255), 	 6, new Color32(255, 255, 255, 255), 	 0, new Color32( 255,255,255 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(20, 20,20 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_RANGERS

		// LEVEL 05 TEAMS----
/*92*/	new Team(LEVEL05, "Celtic", 		new Color32( 255, 255, 255, 255), 	 13, new Color32(0, 190, 60 ,255), 	 6, new Color32( 255,255,255 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT, false),	// sTEAM_CELTIC

		// LEVEL 09 TEAMS----
/*93*/	new Team(LEVEL09, "Boca", 		new Color32( 45, 40, 220, 255), 	 12, new Color32(250, 250, 0, 255), 	 6, new Color32( 250, 250, 0, 255), 		 0, new Color32(255,255,255,255), 	new Color32(45, 40, 220 ,255), 	new Color32(45, 40, 220 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_C_POR_QRIOMATAD

		// LEVEL 09 TEAMS----
/*94*/	new Team(LEVEL09, "River", 		new Color32( 255, 255, 255, 255), 	 11, new Color32(220, 0, 0, 255), 	 6, new Color32( 220,0, 0, 255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20,20 ,255), 	new Color32(220, 0,0 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_RIVER

		// LEVEL 07 TEAMS----
/*95*/	new Team(LEVEL07, "Estudiantes", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(220, 0, 0, 255), 	 6, new Color32( 20,20, 20, 255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_ESTUDIANTES

		// LEVEL 06 TEAMS----
/*96*/	new Team(LEVEL06, "Velez", 			new Color32( 255, 255, 255, 255), 	 7, new Color32(25, 80, 255, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_VELEZ

		// LEVEL 04 TEAMS----
/*97*/	new Team(LEVEL04, "Lanus", 		new Color32( 125, 35, 35, 255), 	 6, new Color32(255, 255, 255, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_LANUS

		// LEVEL 04 TEAMS----
/*98*/	new Team(LEVEL04, "Rosario", 		new Color32( 230, 214, 0, 255), 	 14, new Color32(16, 11, 151, 255), 	 6, new Color32( 16, 11,151, 255), 	 0, new Color32(255,255,255,255), 	new Color32(16, 11, 151 ,255), 	new Color32(16, 11, 151 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH, false),	// sTEAM_RSANTROSA

		// LEVEL 09 TEAMS----
/*99*/	new Team(LEVEL09, "Cruzeiro", 		new Color32( 30, 30, 255, 255), 	 6, new Color32(255, 255, 255, 255), 	 0, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_CRUZEIRO

		// LEVEL 08 TEAMS----
/*100*/	new Team(LEVEL08, "Gremio", 		new Color32( 20, 20, 20, 255), 	 14, new Color32(89, 200, 255, 255), 	 6, new Color32( 255,255,255,255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_GREMIO

		// LEVEL 06 TEAMS----
/*101*/	new Team(LEVEL06, "A. Paranaense", 		new Color32( 220, 0, 0, 255), 	 14, new Color32(20, 20, 20 ,255), 	 6, new Color32( 20,20, 20 ,255), 			 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(20, 20, 20 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_ATLETICOMG

		// LEVEL 07 TEAMS----
/*102*/	new Team(LEVEL07, "Botafogo", 		new Color32( 255, 255, 255, 255), 	 14, new Color32(20, 20, 20 ,255), 	 6, new Color32( 255,226, 0 ,255), 		 0, new Color32(255,255,255,255), 	new Color32(20, 20, 20 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_BOTAFOGO

		// LEVEL 05 TEAMS----
/*103*/	new Team(LEVEL05, "Sao Paulo", 		new Color32( 255, 255, 255, 255), 	 12, new Color32(20, 20, 20 ,255), 	 6, new Color32( 220, 0, 0, 255), 		 0, new Color32(255,255,255,255), 	new Color32(255, 255, 255 ,255), 	new Color32(255, 255, 255 ,255), 	DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN, false),	// sTEAM_SAOPAULO

	};
	
	/// <summary>
	/// Rebuilds TeamsShort from Teams and orders it in place. System.Array.Sort without a comparer
	/// uses each element's IComparable implementation, so the final order is whatever TeamsShort's
	/// comparison defines. Array.Sort throws InvalidOperationException if the elements cannot be
	/// compared. Each call overwrites slots 0 to Teams.Length - 1 before sorting, so a second call
	/// rebuilds the array rather than re-sorting the old one. Array.Sort is not a stable sort, so
	/// records that compare as equal may come out in either order.
	/// </summary>
	public static void Sort()
	{
		// Populate the array 
		int iPositions = Teams.Length;
		// Visits every Teams index from 0 to Teams.Length - 1 and writes the TeamsShort slot with
		// the same index. With the current table, Teams.Length is 103, equal to TeamsShort's
		// length, so every slot is filled. A longer Teams would raise IndexOutOfRangeException
		// when i reaches 103. A shorter one would leave the trailing slots at their default
		// values, and those would still take part in the sort below.
		for(int i = 0; i < iPositions; ++i)
		{
			// Reads the entry at position i. The same i goes into the new record as its last
			// constructor argument. Because TeamsShort is reordered afterward, that value is what
			// ties a sorted record back to its full Team, with its name and colors.
			Team team = Teams[i];
			TeamsShort[i] = new TeamsShort(team.m_iPrice, team.m_eCountry, team.m_bIsPremium, i);
		}	
		
		// Sort the array
		System.Array.Sort(TeamsShort);
	}
}
