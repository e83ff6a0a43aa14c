/*
 * Holds the current language as static strings plus an index, written by one of three static
 * methods. Only one instance persists across scene loads; any later copy destroys itself. Other
 * code reads the statics directly: MenuScript labels its texts, PlayerController names its skills,
 * and GameController uses languageIndex to choose a win sprite.
 */
using UnityEngine;


    public class LanguageScript : MonoBehaviour
    {

        /// <summary>
        /// Set by the first instance to wake. The Awake check uses Unity's object truthiness, so a
        /// destroyed instance also counts as absent.
        /// </summary>
        public static LanguageScript INSTANCE;
        //Idiomas
        public static string player1TurnWon, player2TurnWon, player1BattleWon, player2BattleWon;
        public static string playButton, aboutButton, controlButton, optionButton;
        public static string skill1, skill2, skill3, combo1, combo2, combo3;
        public static string sfx, music;
        public static string willDescription, raltezoDescription, welronorDescription, obdetixDescription;
        /// <summary>
        /// 0 is Portuguese, 1 English and 2 Spanish. GameController reads this index and also adds
        /// 3 to it for player 2's win sprite, so a new language needs matching sprites at both
        /// positions.
        /// </summary>
        public static int languageIndex;

        void Awake()
        {
            if(!INSTANCE)
            {
                INSTANCE = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }


        /// <summary>
        /// One of these methods must run before the battle scene builds its skills.
        /// Skill.hasWeakness compares these names, and a skill name left null would throw there.
        /// </summary>
        public static void Portuguese()
        {
            languageIndex = 0;
            player1BattleWon = "Jogador 1 venceu a batalha"; player1TurnWon = "Jogador 1 venceu o turno";
            player2BattleWon = "Jogador 2 venceu a batalha"; player2TurnWon = "Jogador 2 venceu o turno";

            playButton = "Jogar"; aboutButton = "Sobre"; controlButton = "Controles"; optionButton = "Opcoes";
            skill1 = "Truque Mental"; skill2 = "Confusao"; skill3 = "Assustar";
            combo1 = "Haduck"; combo2 = "Psicose"; combo3 = "Tsukuyomi";
            music = "Audio"; sfx = "SFX";
            willDescription = "Programador, Game designer, Ajustes finais, Lider, Tradutor";
                     
        }

        public static void English()
        {
            languageIndex = 1;
            player1BattleWon = "Player 1 won the battle"; player1TurnWon = "Player 1 won the round";
            player2BattleWon = "Player 2 won the battle"; player2TurnWon = "Player 2 won the round";
            playButton = "Play"; aboutButton = "About"; controlButton = "Controls"; optionButton = "Options";
            skill1 = "Mind Trick"; skill2 = "Confusion"; skill3 = "Flinch";
            combo1 = "Haduck"; combo2 = "Psychosis"; combo3 = "Tsukuyomi";
            music = "Audio"; sfx = "SFX";
            willDescription = "Programmer, Game designer, Finalizations, Team lider, Translator";

        }

        
        public static void Spanish()
        {
            languageIndex = 2;
            player1BattleWon = "Jugador 1 gano la batalla"; player1TurnWon = "Jugador 1 gano la ronda";
            player2BattleWon = "Jugador 2 gano la batalla"; player2TurnWon = "Jugador 2 gano la ronda";
            playButton = "Comenzar"; aboutButton = "Sobre"; controlButton = "Controles"; optionButton = "Opciones";
            skill1 = "Truco Mental"; skill2 = "Confusion"; skill3 = "Susto";
            combo1 = "Haduck"; combo2 = "Psicosis"; combo3 = "Tsukuyomi";
            music = "Audio"; sfx = "SFX";
            willDescription = "Programador, Disenador de juegos, Ajustes finales, Lider, Traductor";
        }

        

    }
