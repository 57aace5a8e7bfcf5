/*
 * Block holds a grid position plus either an attached-object string or a frame delay, and applies
 * one hit to that cell of the shared string board GamePlay._matrix. Update counts calls until the
 * delay runs out, then runs DeleteBlockFromList and drops this block's entry from
 * GamePlay.Instance._listOfMatchedBlock. DeleteBlockFromList reads the cell's string and does one
 * of three things: blanks it, swaps it for a weaker state string, or hands off to a GamePlay power
 * method. Along the way it queues Collect entries for goal targets and particle effects or
 * animations. GamePlay.Instance._is_adjacent_touch is a per-cell flag that many branches set and
 * that the method checks first. ResourcesToCollect turns a target name into its index in
 * GamePlay.Instance._list_of_target.
 */
using System;
using Microsoft.Xna.Framework;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Block : Shared.StaticThing
    {
        private  int _Row;
        /// <summary>
        /// Row and Col are used as the [row, col] indices into GamePlay._matrix and the other
        /// per-cell grids on GamePlay.Instance.
        /// </summary>
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
        private int _Col;
        public int Col
        {
            get { return _Col; }
            set { _Col = value; }
        }
        /// <summary>
        /// Set only by the first constructor, where it defaults to the empty string; the delayed
        /// constructor leaves it null.
        /// </summary>
        public string attaching_object;
        /// <summary>
        /// max_delay is how many Update calls are skipped before the hit is applied, and delay
        /// counts those calls. The first constructor leaves max_delay at 0, so its first Update
        /// applies the hit at once.
        /// </summary>
        int max_delay = 0;
        int delay = 0;
        /// <summary>
        /// Immediate block: with max_delay still 0, Update deletes on its first call.
        /// </summary>
        public Block(int row, int col, string _attached_with = "")
        {
            Row = row;
            Col = col;
            attaching_object = _attached_with;
        }
        /// <summary>
        /// Delayed block: with delay 3, the first three Update calls only raise the counter (0 to
        /// 1, 1 to 2, 2 to 3), and the fourth applies the hit.
        /// </summary>
        public Block(int row, int col, int delay)
        {
            Row = row;
            Col = col;
            this.max_delay = delay;
        }
        /// <summary>
        /// remove is used as this block's index in _listOfMatchedBlock, and that entry is removed
        /// after the hit. A caller walking the list forward therefore sees the later entries shift
        /// down by one.
        /// </summary>
        public void Update(int remove)
        {
            if (delay < max_delay)
            {
                delay++;
                return;
            }
            // The cell is hit before the list entry goes away; the list index plays no part in
            // DeleteBlockFromList.
            DeleteBlockFromList(Row, Col);
            GamePlay.Instance._listOfMatchedBlock.RemoveAt(remove);
        }
        /// <summary>
        /// Applies one hit to cell (_row, _col). When notCheckPower is true, the vertical and
        /// horizontal blast branches are skipped. For example, "Move_Vertical_Blast" then matches
        /// none of the later Contains checks and reaches the switch default, so it is blanked with
        /// an effect and no column blast is started.
        /// </summary>
        public void DeleteBlockFromList(int _row, int _col,bool notCheckPower = false)
        {
            // The string is read once, before any change. Every later test, including the bubble
            // check at the end, uses this old value, not the cell's new contents.
            string selected = GamePlay._matrix[_row, _col];
            int pos;
            // While this cell's flag is true, further calls for it return at once. Many branches
            // below set the flag, so one call can peel off at most one layer of those pieces.
            if (GamePlay.Instance._is_adjacent_touch[_row, _col])
            {
                return;
            }
            // The first fixed item whose CheckForAdjacentColor accepts this cell and its string
            // ends the method, and the cell is left unchanged here.
            for (int i = 0; i < GamePlay.Instance._list_of_fixed_items.Count; i++)
            {
                if (GamePlay.Instance._list_of_fixed_items[i].CheckForAdjacentColor(_row, _col, "", selected))
                {
                    return;
                }
            }
            // Any string containing "Toy" is handled here and never reaches the branches below.
            // Only strings starting with 'F' change: "Fixed" becomes "Move", with a Cage collect
            // when Cage is a target and the iron_cage effect otherwise.
            if (selected.Contains("Toy"))
            {
                if (selected[0].ToString() == "F")
                {
                    // The effect position is the cell's pixel centre, leftGap + col*imageWidth +
                    // imageWidth/2, using integer division. With leftGap 10, col 2 and imageWidth
                    // 60 it is 10 + 120 + 30 = 160; y is built the same way from upperGap and the
                    // row.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay._matrix[_row, _col] = selected.Replace("Fixed", "Move");
                }
                return;
            }
            // Empty cells, rotors and igloos are not changed by a hit.
            if (selected == "None" || selected == "Fixed_Rotor" || selected == "Fixed_Igloo")
            {
                return;
            }
            // The cell is flagged and blanked before BombGemDeletion runs. If that call reaches
            // this cell again, the guard at the top returns at once.
            if (selected == "Move_Bomb_Blast")
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (ResourcesToCollect(selected, out pos))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                GamePlay._matrix[_row, _col] = "Blank";
                GamePlay.Instance.BombGemDeletion(_row, _col);
            }
            else if (selected == "Fixed_Ice")
            {
                // Ice is cleared in one hit. The matching entry is also taken out of _listOfIce,
                // and isIceDeleted is set true.
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (ResourcesToCollect(selected, out pos))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 0, true));
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));
                GamePlay._matrix[_row, _col] = "Blank";
                for (int i = 0; i < GamePlay.Instance._listOfIce.Count; i++)
                {
                    // _listOfIce entries store the row in X and the column in Y. Only the first
                    // match is removed, because of the break.
                    if (_row == GamePlay.Instance._listOfIce[i].X && _col == GamePlay.Instance._listOfIce[i].Y)
                    {
                        GamePlay.Instance._listOfIce.RemoveAt(i--);
                        break;
                    }
                }
                GamePlay.Instance.isIceDeleted = true;
            }
            else
            {
                // This check comes before every named case below. Any piece whose own string is
                // listed as a target is collected, blanked and given an effect here, and skips its
                // special handling. For example, if "Fixed_Bowling" were a target it would be
                // blanked instead of going through the bowling list.
                if (ResourcesToCollect(selected, out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected == "Fixed_Bowling")
                {
                    // The matrix string is not changed here. Every bowling object whose
                    // CheckForAdjacent returns true is removed, and i-- keeps the loop from
                    // skipping the entry that slides into the freed index.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    for (int i = 0; i < GamePlay.Instance._listOfBowling.Count; i++)
                    {
                        if (GamePlay.Instance._listOfBowling[i].CheckForAdjacent(_row, _col, ""))
                            GamePlay.Instance._listOfBowling.RemoveAt(i--);
                    }
                }
                else if (selected == "Fixed_Cage_Ice")
                {
                    // Removing the cage leaves "Fixed_Ice", which a later hit clears through the
                    // ice branch. This branch does not set the flag, so a second call in the same
                    // pass can clear the ice too.
                    GamePlay._matrix[_row, _col] = "Fixed_Ice";
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                }
                else if (selected == "Fixed_Stack")
                {
                    // Only stacks that are not yet touched get CheckForAdjacent. Stacks are never
                    // removed from the list here, and the matrix string stays the same.
                    for (int i = 0; i < GamePlay.Instance._listOfStack.Count; i++)
                    {
                        if(!GamePlay.Instance._listOfStack[i]._is_adjacent_touch)
                        GamePlay.Instance._listOfStack[i].CheckForAdjacent(_row, _col, "");
                    }
                }
                else if (selected == "Fixed_Ring")
                {
                    // Ring cells are resolved through _listOfStatue. Objects whose
                    // CheckForAdjacent returns true are removed, using the same i-- step as the
                    // bowling loop.
                    for (int i = 0; i < GamePlay.Instance._listOfStatue.Count; i++)
                    {
                        if (GamePlay.Instance._listOfStatue[i].CheckForAdjacent(_row, _col, ""))
                            GamePlay.Instance._listOfStatue.RemoveAt(i--);

                    }
                }
                else if (selected == "Move_Ufo_One")
                {
                    // Besides advancing the string from One to Two, the cell is marked in
                    // _ufo_matrix.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance._ufo_matrix[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Ufo_Two";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                }
                else if (selected == "Fixed_Brick_Layer_One")
                {
                    // Each hit steps the brick down one layer: Four, Three, Two, One, then
                    // "Fixed_Brick". "Fixed_Brick" matches none of the named branches and is
                    // blanked by the switch default. So, unless one of these names is a target, a
                    // four-layer brick takes five hits.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Chocolate", _row, _col, false));
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Fixed_Brick";
                }
                else if (selected == "Fixed_Brick_Layer_Two")
                {
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Chocolate", _row, _col, false));
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_One";
                }
                else if (selected == "Fixed_Brick_Layer_Three")
                {
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Chocolate", _row, _col, false));
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Two";
                }
                else if (selected == "Fixed_Brick_Layer_Four")
                {
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Chocolate", _row, _col, false));
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Three";
                }
                else if (selected == "Move_Easter_Egg")
                {
                    // Move_Easter_Egg becomes Move_Chocolate_Egg, and the switch below blanks that
                    // with a second egg-break animation. Together with the Fixed_Easter_Egg step
                    // below, a caged egg takes three hits.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance._xml_animations_to_complete.Add(new Xml_Animation(_row, _col, "eggbreak1", true));
                    GamePlay._matrix[_row, _col] = "Move_Chocolate_Egg";
                }
                else if (selected == "Fixed_Easter_Egg")
                {
                    // The cage comes off first: a Cage collect or the iron_cage effect, then the
                    // egg becomes its Move form.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Easter_Egg";
                }
                else if (selected == "Fixed_Pig_Bank")
                {
                    // Same cage removal as the egg: Fixed_Pig_Bank becomes Move_Pig_Bank.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Pig_Bank";
                }
                else if (selected == "Fixed_Thief_Pig")
                {
                    // The thief pig takes two steps: Fixed_Thief_Pig becomes Move_Thief_Pig, which
                    // then becomes Move_Pig_Bank.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Thief_Pig";
                }
                else if (selected == "Move_Thief_Pig")
                {
                    // Move_Thief_Pig becomes a plain Move_Pig_Bank. A later hit on Move_Pig_Bank
                    // matches no named case and is blanked by the default branch.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Pig_Bank";
                }
                else if (selected == "Fixed_Beach")
                {
                    // Fixed_Beach loses its cage and becomes Move_Beach. The switch below blanks
                    // Move_Beach with an acorn effect.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Beach";
                }
                else if (selected == "Move_Pumpkin_One")
                {
                    // The pumpkin advances One, Two, Three, flagging the cell each time. Three is
                    // the last stage, where a Pearl is collected.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Pumpkin_Two";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                }
                else if (selected == "Move_Pumpkin_Two")
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Pumpkin_Three";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                }
                else if (selected == "Move_Pumpkin_Three")
                {
                    // The Collect call names the "Pearl" image. The cell is blanked whether or not
                    // Pearl is a target.
                    if (ResourcesToCollect("Pearl", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, "Pearl", 0.3f, 0));
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected == "Move_Duck_Yes")
                {
                    // The duck is counted under the target name "Move_Duck", not its own string.
                    if (ResourcesToCollect("Move_Duck", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected == "Move_Gum")
                {
                    // Move_Gum only hardens to Fixed_Gum. Fixed_Gum matches no named case, so its
                    // next hit is blanked by the default branch.
                    GamePlay._matrix[_row, _col] = "Fixed_Gum";
                }
                else if (selected == "Fixed_Coin_One")
                {
                    // Coins count up One to Four, and only Four is collected and blanked. These
                    // branches do not set the flag, so several calls on one cell in the same pass
                    // can advance it more than one step.
                    GamePlay._matrix[_row, _col] = "Fixed_Coin_Two";
                }
                else if (selected == "Fixed_Coin_Two")
                {
                    GamePlay._matrix[_row, _col] = "Fixed_Coin_Three";
                }
                else if (selected == "Fixed_Coin_Three")
                {
                    GamePlay._matrix[_row, _col] = "Fixed_Coin_Four";
                }
                else if (selected == "Fixed_Coin_Four")
                {
                    if (ResourcesToCollect("Coin", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected == "Move_Soap")
                {
                    // The cell is blanked before Generate_Bubble runs for the same position.
                    GamePlay._matrix[_row, _col] = "Blank";
                    GamePlay.Instance.Generate_Bubble(_row, _col, true);
                }
                else if (selected == "Move_Cat_Close")
                {
                    // A closed cat opens on the first hit; an open cat is collected and blanked on
                    // the next.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = "Move_Cat_Open";
                }
                else if (selected == "Move_Cat_Open")
                {
                    int pos2 = -1;
                    // This branch uses GamePlay.Instance.ResourcesToCollect rather than this
                    // class's own lookup.
                    if (GamePlay.Instance.ResourcesToCollect("Move_Cat", out pos2))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos2));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected.Contains("Cage"))
                {
                    // This catches every remaining string containing "Cage"; Fixed_Cage_Ice was
                    // already handled above. The cell becomes "Move_Block" plus the string's last
                    // character, so a string ending in '3' becomes "Move_Block3".
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                    GamePlay._matrix[_row, _col] = "Move_Block" + selected[selected.Length - 1].ToString();
                }
                else if (selected.Contains("Fixed_Brick_Block"))
                {
                    // When Colored_Brick is a target, the flying image name is looked up in
                    // _image_mapping_data by the cell string. Otherwise only the effect plays. The
                    // cell is blanked either way.
                    if (ResourcesToCollect("Colored_Brick", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, GamePlay.Instance._image_mapping_data[selected].image_name, 1, 0));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));


                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected.Contains("Bmb"))
                {
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "move_bomb_small", true));
                    // The cell's _bombMovesMatrix entry is set to -1 as the bomb is cleared.
                    GamePlay.Instance._bombMovesMatrix[_row, _col] = -1;
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (selected.Contains("Move_Hat"))
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));
                    // A hat is not blanked. After the effect and the optional Hat collect, the
                    // cell is passed to AssignRandomValue.
                    if (ResourcesToCollect("Hat", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 0, true));
                    GamePlay.Instance.AssignRandomValue(_row, _col);
                }
                else if (selected.Contains("Jar"))
                {

                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    // A jar string starting with 'M' is collected and blanked. Any other jar is
                    // treated as caged and turned from Fixed to Move.
                    if (selected[0].ToString() == "M")
                    {
                        if (ResourcesToCollect("Jar", out pos))
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, GamePlay.Instance._image_mapping_data[selected].image_name, 1, 0));
                        GamePlay._matrix[_row, _col] = "Blank";

                    }
                    else
                    {
                        if (ResourcesToCollect("Cage", out pos))
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                        else
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                        GamePlay._matrix[_row, _col] = selected.Replace("Fixed", "Move");
                    }
                }
                else if (selected.Contains("Fixed_Color"))
                {
                    // Fixed_Color is tested before Move_Color. A caged color piece first becomes
                    // its Move form, and only a later hit starts the color blast.
                    if (ResourcesToCollect("Cage", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay._matrix[_row, _col] = selected.Replace("Fixed", "Move");
                }
                else if (!notCheckPower && selected == "Move_Vertical_Blast")
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    // The cell is flagged and blanked before the column blast starts, so a blast
                    // that comes back to this cell finds it already handled.
                    if (ResourcesToCollect("H_V_Blast", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay._matrix[_row, _col] = "Blank";
                    GamePlay.Instance.VerticalGemColumnBlast(_row, _col, false, true, true);
                }
                else if (!notCheckPower && selected == "Move_Horizontal_Blast")
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    if (ResourcesToCollect("H_V_Blast", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay._matrix[_row, _col] = "Blank";
                    // Same order as the vertical case, but this one starts a row blast.
                    GamePlay.Instance.HorizontalGemRowBlast(_row, _col, false, true, true);

                }
                else if (selected.Contains("Move_Color"))
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    // The matrix string is not changed here. The last character of the string is
                    // passed to ColorBlastCode as the color argument.
                    GamePlay.Instance.ColorBlastCode(_row, _col, selected[selected.Length - 1].ToString(), false, false);
                }
                else if (selected.Contains("Move_Fly"))
                {
                    // A fly whose string contains 'L' has "_Lock" removed, so the first hit
                    // unlocks it. An unlocked fly is collected as ButterFly and blanked.
                    if (selected.Contains("L"))
                        GamePlay._matrix[_row, _col] = selected.Replace("_Lock", "");
                    else
                    {
                        if (ResourcesToCollect("ButterFly", out pos))
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                        GamePlay._matrix[_row, _col] = "Blank";
                    }
                }
                else if (selected.Contains("Move_Shell"))
                {
                    // Shells are collected under "Move_Shell" and blanked.
                    if (ResourcesToCollect("Move_Shell", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else
                {
                    // Strings not caught by any named branch or Contains test reach this switch.
                    // "Blank" is left as it is, and the default blanks any other piece with an
                    // effect named after its string.
                    switch (selected)
                    {
                        case "Blank":
                            break;
                        case "Fixed_Horizontal_Blast":
                        case "Fixed_Vertical_Blast":
                        case "Fixed_Bomb_Blast":
                            // Caged power pieces lose the cage and become the matching Move_
                            // blast, which a later hit sets off.
                            if (ResourcesToCollect("Cage", out pos))
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            else
                                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("iron_cage", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                            GamePlay._matrix[_row, _col] = selected.Replace("Fixed", "Move");
                            break;
                        case "Move_Beach":
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("acorn", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                            GamePlay._matrix[_row, _col] = "Blank";
                            break;
                        case "Move_Chocolate_Egg":
                            // This is the last egg stage: a second break animation, then the cell
                            // is blanked.
                            GamePlay.Instance._xml_animations_to_complete.Add(new Xml_Animation(_row, _col, "eggbreak2", true));
                            GamePlay._matrix[_row, _col] = "Blank";
                            break;
                        default:
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(selected, _row, _col, false));
                            GamePlay._matrix[_row, _col] = "Blank";
                            break;
                    }
                }
            }
            // The test uses the string from before the hit. A bubble only pops when the old string
            // contained "Move_Block" and the bubble flag is set. Paths that returned early, such
            // as Toy, None or a flagged cell, never reach this check.
            if (GamePlay.Instance._Bubble_matrix[_row, _col] && selected.Contains("Move_Block"))
            {
                if (ResourcesToCollect("Bubble", out pos))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "bubble", true));
                // Clearing the bubble flag stops a later hit on this cell from collecting the same
                // bubble again.
                GamePlay.Instance._Bubble_matrix[_row, _col] = false;
            }
        }
        /// <summary>
        /// Linear search for the first target whose Index equals the given name. With targets
        /// ["Cage", "Coin"], looking up "Coin" gives _pos 1 and returns true; a name not found
        /// gives -1 and false.
        /// </summary>
        bool ResourcesToCollect(string index, out int _pos)
        {
            _pos = -1;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                if (index == GamePlay.Instance._list_of_target[i].Index)
                {
                    _pos = i;
                    return true;
                }
            }
            return false;
        }
    }
}
