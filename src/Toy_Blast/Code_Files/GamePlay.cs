using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using TweenEngine;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// The art of one item name: the sprite frame, the sheet it is cut from (the same index in
    /// _assets and LevelPage._textures) and its draw scale.
    /// </summary>
    class Image_Mapping
    {
        public string image_name;
        public int texture_index;
        public float scale;

        public Image_Mapping(string _image_name, int _texture_index, float _scale = 1f)
        {
            image_name = _image_name;
            texture_index = _texture_index;
            scale = _scale;
        }
    }

    /// <summary>
    /// The board. It is created as soon as anything reads Instance (the save loads the power
    /// flags into it before any screen exists), so the constructor touches no content.
    /// </summary>
    partial class GamePlay : GameScreen
    {
        private static GamePlay _instance;
        public static GamePlay Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GamePlay();
                }
                return _instance;
            }
        }

        protected GamePlay()
        {
        }

        #region Board
        public static string[,] _matrix;
        public static string[,] _block_type_matrix;
        public static int rows;
        public static int cols;
        public static float leftGap;
        public static float upperGap;
        public static float imageWidth = 50;
        public static float imageHeight = 50;
        public float scale_for_orientation = 1f;
        public bool[,] _is_adjacent_touch;
        public bool[,] _ufo_matrix;
        public bool[,] _Bubble_matrix;
        public int[,] _bombMovesMatrix;
        public int _bombMovesCount;
        public Color[] _timer_bomb_moves_color_actual;
        public SuperNova_Particle_Effect _rope_burn;
        public Xml_Animation _color_effect;
        public List<Block> _listOfMatchedBlock = new List<Block>();
        public List<NewBlock> _list_of_new_created_blocks = new List<NewBlock>();
        public List<string> _random_indexes = new List<string>();
        public List<string> _initial_indexes = new List<string>();
        public List<string> _crystal_indexes = new List<string>();
        public Dictionary<string, int> _remaining_new_resource_count = new Dictionary<string, int>();
        public Dictionary<int, List<string>> specific_colmun_element = new Dictionary<int, List<string>>();
        #endregion

        #region Art
        public static Dictionary<string, SpriteReader.SpriteFrame> _sprites = new Dictionary<string, SpriteReader.SpriteFrame>();
        public Texture2D[] _assets;
        public Texture2D[] SpriteArray;
        public Texture2D[] _particle;
        public Dictionary<string, Image_Mapping> _image_mapping_data = new Dictionary<string, Image_Mapping>();
        public string[] _blocks_color = { "Purple", "Blue", "Green", "Yellow", "Red", "Orange" };
        public Dictionary<string, Spine.SkeletonData> _skeletonData = new Dictionary<string, Spine.SkeletonData>();
        public List<Spine.SkeletonData> _animation_data = new List<Spine.SkeletonData>();
        #endregion

        #region Specials, tools, effects
        public List<SpecialGemCreation> _listOfSpecialCreate = new List<SpecialGemCreation>();
        public bool[] is_power_active = new bool[5];
        public List<Toy_Blast.Code_Files.SuperNova_Particle_Effect> _supernova_particle_effects = new List<Toy_Blast.Code_Files.SuperNova_Particle_Effect>();
        public List<BurstAnimation> _listofBurst = new List<BurstAnimation>();
        public List<ShowPoints> listOfMovingScore = new List<ShowPoints>();
        public List<Toy_Blast.SpineAnimation> _listOfSpineAnimations = new List<Toy_Blast.SpineAnimation>();
        public List<Xml_Animation> _xml_animations = new List<Xml_Animation>();
        public List<Xml_Animation> _xml_animations_to_complete = new List<Xml_Animation>();
        #endregion

        #region Obstacles and fixed items
        public List<FixedGrid> _list_of_fixed_items = new List<FixedGrid>();
        public List<MatrixUpdateObjects> _listOfMatrixUpdation = new List<MatrixUpdateObjects>();
        public bool isCreateIce;
        public bool isCrystalChange;
        public bool isIceDeleted;
        public List<Point> _listOfIce = new List<Point>();
        public List<Bowling_Board> _listOfBowling = new List<Bowling_Board>();
        public List<StackerRing> _listOfStack = new List<StackerRing>();
        public List<Statue> _listOfStatue = new List<Statue>();
        public List<ProjectileMotion> listOfProjectileStone = new List<ProjectileMotion>();
        #endregion

        #region Targets, toys, score
        public List<Target> _list_of_target = new List<Target>();
        public List<Collect> _listOfCollect = new List<Collect>();
        public List<GamePets> _listof_toys = new List<GamePets>();
        public GamePets panda_game;
        public List<PetRun> _pet_rescued = new List<PetRun>();
        public List<string> _pet_generate_indexes = new List<string>();
        public int pet_rescued_count;
        public int counter_for_generate_toys;
        public static bool is_generate_toys;
        public List<int> specific_column_for_toys = new List<int>();
        public static int levelNumber;
        public static int levelScore;
        public static int levelStar;
        public static int starCount;
        public static int moves;
        public static float stepSize;
        public float bar_length;
        public float bar_total_width;
        public int retry_count;
        public static bool is_user_rewarded;
        public Penguin_Rescue.SpineAnimation _video_ad;
        public bool canGoFurther;
        public static bool isGameSummaryPage;
        public bool canDetectTouch;
        #endregion

        // TODO(board issues): the bodies below are written by the board issues.
        public bool CheckSimpleBlock(int row, int col) { return false; }
        public void AssignRandomValue(int row, int col) { }
        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, Vector2 _target) { }
        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, int _accessor, float duration, Vector2 _target, TweenEquation _equation) { }
        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, Vector2 final, Vector2 current, float delay, int mode) { }
        public void BombGemDeletion(int row, int col) { }
        public void VerticalGemColumnBlast(int row, int col, bool a, bool b, bool c) { }
        public void HorizontalGemRowBlast(int row, int col, bool a, bool b, bool c) { }
        public void ColorBlastCode(int row, int col, string color, bool a, bool b) { }
        public void Merge_Power_Action(string gemType, int row, int col, string color) { }
        public void Generate_Bubble(int row, int col, bool a) { }
        public void Action_After_Effect(int index) { }
        public void Rearrange_finish() { }
        public void IceCreationComplete() { }
        public bool ResourcesToCollect(string index, out int pos) { pos = -1; return false; }
        public void Add_Border(int row, int col) { }
        public void WinText() { }
        public void InterSectWithBar(float barLength) { }
        public void RewardUserMoves() { }
        public void UserClosedVideoWithoutReward() { }
    }
}

namespace Toy_Blast
{
    /// <summary>
    /// Most files name the board Toy_Blast.GamePlay, while NewBlock and Statue import the statics
    /// of Toy_Blast.Code_Files.GamePlay; this empty subclass makes both names reach the one board.
    /// </summary>
    class GamePlay : Toy_Blast.Code_Files.GamePlay
    {
    }
}
