/*
 * Turns a stream of battle report events into the script of a Scene, appending one Cut at a time
 * and filling it with actions. Setup binds the output scene and the player's side. After that,
 * TurnStart, SetActor, PushBattleStart, PushStartup and similar calls open a new cut through
 * IncrementCut, and the Push methods append to that current cut. Multi-step events are collected
 * by the CutBuilder held in m_CutBuilder. That builder is built when the next cut is opened or
 * when Finish runs, so its actions land in the cut it was created with. Message colour is decided
 * per cut from the side the current actor is on.
 */
namespace AnimLog
{
    //
    //	文章の区切り管理		
    //
    public class SentenceContext
    {
        /// <summary>
        /// Receives every cut created by IncrementCut, so Setup must assign it before any cut is
        /// opened; Clear leaves it in place.
        /// </summary>
        public Script.Scene m_OutputScene;

        /// <summary>
        /// Every Push method appends here. It is null until the first IncrementCut, so a cut must
        /// be opened (TurnStart, SetActor, PushBattleStart and the like) before actions are pushed.
        /// Clear does not reset it.
        /// </summary>
        protected Script.Cut m_CurrentCut;

        /// <summary>
        /// IncrementCut compares this with the actor's side: an actor on this side gets white text,
        /// and an actor on any other side gets red.
        /// </summary>
        public Report.BTL_SIDE_KIND m_PlayerSide;

        /// <summary>
        /// Set by SetActor, and so by every call that starts a builder for a character; cleared by
        /// TurnEnd and Clear. While it is null, new cuts use white text.
        /// </summary>
        public Character m_CurrentActor;

        /// <summary>
        /// Only read here, by TurnStart for its caption and message. Apart from Clear resetting it
        /// to 0, the caller keeps it up to date.
        /// </summary>
        public int m_CurrentTurn;
        /// <summary>
        /// True from TurnStart (and Clear) until the next SetActor switches it off.
        /// </summary>
        public bool m_TurnStartUp;

        /// <summary>
        /// Within this class it is only reset by Clear.
        /// </summary>
        public bool m_NormalAttack;

        /// <summary>
        /// Colour of the current cut, recomputed by each IncrementCut. It is used by
        /// PushMessage(string) and handed to every builder made for the cut.
        /// </summary>
        public UnityEngine.Color m_MessageColor;

        // カットビルダー
        protected CutBuilder m_CutBuilder;

        public SentenceContext()
        {
        }

        /// <summary>
        /// Must run before any other call, because it sets where cuts go and whose side counts as
        /// the player's. It then calls Clear, which drops any pending builder without building it.
        /// </summary>
        public void Setup(Report.BTL_SIDE_KIND side, Script.Scene scene)
        {
            this.m_OutputScene = scene;
            this.m_PlayerSide = side;

            Clear();
        }

        /// <summary>
        /// Builds whatever the pending builder still holds into its cut, then resets the state; no
        /// new cut is opened.
        /// </summary>
        public void Finish()
        {
            // 最後に溜まってる分を吐き出させる。
            if(null != m_CutBuilder)
            {
                m_CutBuilder.Build();

                m_CutBuilder = null;
            }

            Clear();
        }

        /// <summary>
        /// Like Finish(), but also appends the battle-end content from detail. If a builder was
        /// pending, it is built and the end script goes into that same cut. Otherwise IncrementCut
        /// first opens a fresh cut for it.
        /// </summary>
        public void Finish(SIM_ReportBattleDetail detail)
        {
            // 最後に溜まってる分を吐き出させる。
            if (null != m_CutBuilder)
            {
                m_CutBuilder.Build();

                m_CutBuilder = null;
            }
            else
            {
                IncrementCut();
            }

            {
                // The end-script builder is built at once and dropped, so nothing is left pending
                // when Clear runs.
                m_CutBuilder = new AnimLogScriptBuilderCutBattleEndScript(detail, m_CurrentCut);
                m_CutBuilder.Build();
                m_CutBuilder = null;
            }

            Clear();
        }

        //一連の行動が終わり、再度行動となる時に入ります。
        public void PushBattleStart()
        {
            string str;

            // Opens its own cut, building any pending builder first. The cut is then filled with a
            // paragraph, a yellow message taken from MLTable, a BATTLE_START caption and a wait.
            IncrementCut();
            PushParagraph();

            str = MLTable.GetString(3293);
            this.PushMessage(str, UnityEngine.Color.yellow);
            this.PushCaption(Script.Caption.Type.BATTLE_START);
            this.PushWait();
        }
		
        //一連の行動が終わり、再度行動となる時に入ります。
        public void PushStartup()
        {
            string str;

            // Same sequence as PushBattleStart, but with a different MLTable text and the START_UP
            // caption.
            IncrementCut();
            PushParagraph();

            str = MLTable.GetString(3294);
            this.PushMessage(str, UnityEngine.Color.yellow);
            this.PushCaption(Script.Caption.Type.START_UP);
            this.PushWait();
        }
        
        /// <summary>
        /// Resets per-battle state. m_CutBuilder is set to null without Build, so a caller that
        /// needs a pending builder's output builds it first, as Finish does. m_CurrentCut and
        /// m_OutputScene are kept.
        /// </summary>
        public void Clear()
        {
            m_CurrentActor = null;
            m_CurrentTurn = 0;

            m_TurnStartUp = true;

            m_NormalAttack = false;

            m_MessageColor = UnityEngine.Color.white;

            m_CutBuilder = null;
        }
        
        /// <summary>
        /// Closes the current cut and opens the next one. The pending builder is built first so its
        /// actions stay in the cut it was created for. After that m_CutBuilder is null, and the
        /// next builder-based Push starts a new builder.
        /// </summary>
        public void IncrementCut()
        {
            if (null != m_CutBuilder)
            {
                m_CutBuilder.Build();
                m_CutBuilder = null;
            }

            // The colour follows m_CurrentActor, so callers set the actor before calling this.
            // Example: with m_PlayerSide ATTACK, a DEFENSE actor gives red, while an ATTACK actor
            // or no actor gives white.
            if(null == m_CurrentActor)
            {
                m_MessageColor = UnityEngine.Color.white;
            }
            else if( m_CurrentActor.m_Side == this.m_PlayerSide )
            {
                m_MessageColor = UnityEngine.Color.white;
            }
            else
            {
                m_MessageColor = UnityEngine.Color.red;
            }

            // The new cut is appended right away, so cuts appear in the scene in the order they
            // are opened, even if one stays empty.
            m_CurrentCut = new Script.Cut();
            m_OutputScene.m_Cuts.Add(m_CurrentCut);
        }

        /// <summary>
        /// This and the Push methods below add directly to m_CurrentCut, in call order, without
        /// going through m_CutBuilder.
        /// </summary>
        public void PushWaitSecond(float second)
        {
            var action = new Script.Wait_Second();

            action.m_Second = second;

            m_CurrentCut.m_Actions.Add(action);
        }

        public void PushWait()
        {
            var action = new Script.Wait_Action();

            m_CurrentCut.m_Actions.Add(action);
        }

        public void PushCaptionResult(Report.BTL_END_RESULT result)
        {
            var action = new Script.CaptionResult();

            m_CurrentCut.m_Actions.Add(action);
            action.m_Result = result;
        }

        public void PushCaptionTurn(int i)
        {
            var action = new Script.CaptionTurn();

            m_CurrentCut.m_Actions.Add(action);
            action.m_TurnNum = i;
        }

        public void PushCaption(Script.Caption.Type type)
        {
            var action = new Script.Caption();

            m_CurrentCut.m_Actions.Add(action);
            action.m_Type = type;
        }

        public void PushParagraph()
        {
            var action = new Script.Paragraph();

            m_CurrentCut.m_Actions.Add(action);
        }

        /// <summary>
        /// Uses the colour chosen for the current cut by IncrementCut.
        /// </summary>
        public void PushMessage(string message)
        {
            var action = new Script.Message();

            m_CurrentCut.m_Actions.Add(action);
            action.m_String = message;
            action.m_Color = m_MessageColor;
        }

        /// <summary>
        /// Overrides the cut colour, as PushBattleStart and TurnStart do with yellow.
        /// </summary>
        public void PushMessage(string message, UnityEngine.Color col)
        {
            var action = new Script.Message();

            m_CurrentCut.m_Actions.Add(action);
            action.m_String = message;
            action.m_Color = col;
        }

        /// <summary>
        /// Carries a second string alongside the first in the same Message action.
        /// </summary>
        public void PushMessage(string message, string message2, UnityEngine.Color col)
        {
            var action = new Script.Message();

            m_CurrentCut.m_Actions.Add(action);
            action.m_String  = message;
            action.m_String2 = message2;
            action.m_Color = col;
        }

        public void PushSE(Script.SE.ID id)
        {
            var action = new Script.SE();

            m_CurrentCut.m_Actions.Add(action);
            action.m_ID = id;
        }

        //
        //	ターン始め
        //
        public void TurnStart()
        {
            // Set before IncrementCut so the flag is up before any actor has acted; the first
            // SetActor of the turn clears it.
            m_TurnStartUp = true;

            // m_CurrentActor is not cleared here, so this cut takes its colour from the last actor
            // unless TurnEnd ran before.
            IncrementCut();
            PushCaptionTurn(m_CurrentTurn);


            PushParagraph();

            string str = MLTable.GetString(3297);
            // The [VALUE_01] tag in the table text is replaced by the turn number; for turn 3, the
            // text carries 3 in place of the tag.
            str = str.Replace("[VALUE_01]", m_CurrentTurn.ToString());
            PushMessage(str, UnityEngine.Color.yellow);

            PushWait();
        }

        //
        //	ターン終わり
        //
        public void TurnEnd()
        {
            // Clearing the actor first makes the next cut white. IncrementCut also builds whatever
            // the last actor left pending.
            m_CurrentActor = null;
            IncrementCut();
        }

        //
        //	行動開始
        //
        public void SetActor(Character actor)
        {
            // The actor is stored before IncrementCut for two reasons. The new cut's colour then
            // reflects this actor's side, and the previous actor's builder is built into the
            // previous cut.
            m_CurrentActor = actor;

            IncrementCut();

            Script.SetActor action = new Script.SetActor();

            // Only the name is stored in the action, read through GetName.
            action.m_ActorName = actor.GetName();
            m_CurrentCut.m_Actions.Add(action);

            if (true == m_TurnStartUp)
            {
                this.m_TurnStartUp = false;
            }
        }

        /// <summary>
        /// Opens a new cut for mns and attaches a general builder to it. Later calls such as
        /// PushDamage and PushBuff add to this builder until the next cut is opened.
        /// </summary>
        public void NewBuilder(Character mns)
        {
            SetActor(mns);

            var builder = new CutBuilder_MSmn(
                m_CurrentCut                        // 出力先の場面
              , m_MessageColor                      // メッセージの文字色
              , m_CurrentActor                      // 再生するアニメーションの対象
              );

            m_CutBuilder = builder;
        }
        /// <summary>
        /// Adds to the current cut without opening a new one, and replaces m_CutBuilder without
        /// building it. It is therefore paired with a SetActor just before, as in PushCSkl, which
        /// has already built the previous builder.
        /// </summary>
        public void PushCommand(int commandid)
        {
            // 指揮官スキルビルダー
            var builder = new CutBuilder_CutIn(
                // 攻撃タイプ
                5
                // 出力先の場面
              , m_CurrentCut
                // メッセージの文字色
              , m_MessageColor
                // 再生するアニメーションの対象
              , m_CurrentActor
              );

            m_CutBuilder = builder;

            // 表示する指揮官スキルを指定。
            builder.PushCommand(commandid);
        }

        /// <summary>
        /// Chooses the builder for a skill. The two wall-breaking event skills go to a long- or
        /// short-attack builder chosen by attack_type. Every other skill gets a cut-in builder that
        /// is told which skill to show. Like PushCommand, it uses the current cut and replaces
        /// m_CutBuilder, so PushMSkl calls SetActor first.
        /// </summary>
        public void PushSkill(int skillid, int attack_type)
        {
            if(
                ((int)(SkillDataBase.SKILL_ID_VAL.ID_EVENT_ACT_BREAK_WALL)) == skillid ||
                ((int)(SkillDataBase.SKILL_ID_VAL.ID_EVENT_PHYSICS_BREAK_WALL)) == skillid
              )
            {
                // Example: attack_type 6 picks CutBuilder_LongAttack. A value of 5, or any value
                // outside the listed even numbers 4 to 14, picks CutBuilder_ShortAttack.
                switch(attack_type)
                {
                    // 遠距離データ
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 12:
                    case 14:
                        {
                            var builder = new CutBuilder_LongAttack(
                                skillid
                              , attack_type
                              , m_CurrentCut                                          // 出力先の場面
                              , m_MessageColor                                        // メッセージの文字色
                              , m_CurrentActor                                        // 再生するアニメーションの対象
                              );

                            m_CutBuilder = builder;
                        }
                        break;
                    // 近距離データ
                    default:
                        {
                            var builder = new CutBuilder_ShortAttack(
                                skillid
                              , attack_type
                              , m_CurrentCut                                          // 出力先の場面
                              , m_MessageColor                                        // メッセージの文字色
                              , m_CurrentActor                                        // 再生するアニメーションの対象
                              );

                            m_CutBuilder = builder;
                        }
                        break;
                }
                
            }
            else
            {
                // スキル暗転用
                var builder = new CutBuilder_CutIn(
                    // 攻撃タイプ
                    attack_type
                    // 出力先の場面
                  , m_CurrentCut
                    // メッセージの文字色
                  , m_MessageColor
                    // 再生するアニメーションの対象
                  , m_CurrentActor
                  );

                m_CutBuilder = builder;

                // 表示するスキルを指定。
                builder.PushSkill(skillid);
            }
        }

        public void PushMSmn(Character mns)
        {
            NewBuilder(mns);
        }

        /// <summary>
        /// SetActor opens the actor's cut and builds any earlier builder; PushCommand then attaches
        /// the command builder to that cut.
        /// </summary>
        public void PushCSkl(Character cmd, int command)
        {
            SetActor(cmd);
            PushCommand(command);
        }

        /// <summary>
        /// A negative type, including the default -1, means the attack type is read from the
        /// monster's data by m_ID; pass 0 or more to force one. Example: PushMSkl(mns, skill) uses
        /// mondata.card_attack_type.
        /// </summary>
        public void PushMSkl(Character mns, int skill, int type = -1)
        {
            SetActor(mns);

            if(0 > type)
            {
                MonsterDataBase.Monster mondata = AppGlobal.GetMonster(mns.m_ID);
                type = mondata.card_attack_type;
            }

            PushSkill(skill, type);
        }

        // ダメージ。
        public void PushDamage(Character mns, int damage, int hc, float damagerate, int type)
        {
            // Without a pending builder, NewBuilder opens a cut with mns itself as actor, so the
            // damaged character becomes that cut's actor. The other builder-based pushes below use
            // the same fallback.
            if(null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushDamage(mns, damage, hc, damagerate, type);
        }

        // 反撃ダメ。
        public void PushRDamage(Character mns, int damage, int hc)
        {
            if (null == m_CutBuilder)
            {
                NewBuilder(mns);
            }

            // The rate argument is fixed at 1.0 for counter damage.
            m_CutBuilder.PushRDamage(mns, damage, hc, 1.0f);
        }

        // バフ。
        public void PushBuff(Character mns, BufferData buff)
        {
            if (null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushBuff(mns, buff);
        }

        public void PushDie(Character mns)
        {
            if (null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushDie(mns);
        }
        public void PushWSklBk(Character mns)
        {
            if (null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushWSklBk(mns);
        }
        // スキルミス。
        public void PushMMiss(Character mns)
        {
            // メッセージ
            {
                // SetActor leaves m_CutBuilder null, so this cut holds only the message. A later
                // builder-based push on the same actor starts another cut.
                SetActor(mns);

                PushParagraph();

                string str = MLTable.GetString(3286);
                // The [MONSTER_01] tag in the table text is replaced by the character's name;
                // PushMWait and PushMStn fill their text the same way.
                str = str.Replace("[MONSTER_01]", mns.GetName());
                PushMessage(str);
                // A fixed 0.75-second wait follows the message, in place of a Wait_Action.
                PushWaitSecond(0.75f);
            }
        }

        // 待機。
        public void PushMWait(Character mns)
        {
            // メッセージ
            {
                //「アヌビスは様子を見ている！」
                SetActor(mns);

                PushParagraph();

                string str = MLTable.GetString(3288);
                str = str.Replace("[MONSTER_01]", mns.GetName());
                PushMessage(str);
                PushWaitSecond(0.75f);
            }
        }

        // 未発動。
        public void PushMFail(Character mns)
        {
            if (null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushMFail(mns);
        }

        public void PushMStn(Character mns)
        {
            // メッセージ
            {
                //「〇〇は動けない」
                SetActor(mns);

                PushParagraph();

                string str = MLTable.GetString(3290);
                str = str.Replace("[MONSTER_01]", mns.GetName());
                PushMessage(str);
                // Unlike PushMMiss and PushMWait, this cut also plays the STUN sound before the
                // wait.
                PushSE(Script.SE.ID.STUN);
                PushWaitSecond(0.75f);
            }
        }

        /// <summary>
        /// Opens a result cut whose caption comes from ReportContextScript.GetPlayerResult(),
        /// followed by a wait.
        /// </summary>
        public void PushBattleEnd(int type)
        {
            IncrementCut();
            PushCaptionResult(ReportContextScript.GetPlayerResult());
            PushWait();
        }
        // リーダー回復
        public void PushMHel(Character mns,int recover)
        {
            if(null == m_CutBuilder)
            {
                NewBuilder(mns);
            }
            m_CutBuilder.PushMHel(mns,recover);
        }

        // リーダーの待機中時間を利用した回復
        public void PushMRecover(Character mns, int recover)
        {
            // A recover builder of exactly this type is reused, so consecutive leader recoveries
            // collect into one cut. With any other builder, or none, IncrementCut builds the old
            // one and opens a fresh cut. The actor is not changed, so the cut colour follows the
            // previous actor.
            if( null == m_CutBuilder || false == (m_CutBuilder is AnimLogScriptBuilderCutMRecoverScript))
            {
                IncrementCut();
                m_CutBuilder = new AnimLogScriptBuilderCutMRecoverScript(m_CurrentCut);
            }
            if(null == m_CutBuilder)
            {
                return;
            }
            m_CutBuilder.PushMHel(mns, recover);
        }

        // サポート回復
        public void PushORecover(Character mns, int recover)
        {
            // Same reuse rule as PushMRecover, but keyed to the support recover builder. A leader
            // recover followed by a support recover therefore gives two cuts.
            if (null == m_CutBuilder || false == (m_CutBuilder is AnimLogScriptBuilderCutORecoverScript))
            {
                IncrementCut();
                m_CutBuilder = new AnimLogScriptBuilderCutORecoverScript(m_CurrentCut);
            }
            if (null == m_CutBuilder)
            {
                return;
            }
            m_CutBuilder.PushMHel(mns, recover);
        }

        public void PushMapWeapon(int type, int val)
        {
            // A Character is built on the spot so that SetActor can open the cut. Its name comes
            // from Report.WeaponName(type) and it is on the DEFENSE side, so the cut is white when
            // m_PlayerSide is DEFENSE and red otherwise.
            Character mns = new Character();
            mns.m_ID = 0;
            mns.m_Name = Report.WeaponName(type);
            mns.m_Pos = 0;
            mns.m_Side = Report.BTL_SIDE_KIND.DEFENSE;

            SetActor(mns);


            // スキル暗転用
            var builder = new CutBuilder_MapWeapon(
                // ダミー
                2
                // 出力先の場面
              , m_CurrentCut
                // メッセージの文字色
              , m_MessageColor
                // 再生するアニメーションの対象
              , m_CurrentActor
              );

            m_CutBuilder = builder;

            // type and val are handed to the builder after it is stored as pending.
            builder.Push(type, val);
        }

        /// <summary>
        /// Text goes into the pending builder when there is one; otherwise it goes straight into
        /// the current cut in the cut colour. PushSkillAF, PushSkillPR, PushSkillIV and
        /// PushSkillBuff route text the same way.
        /// </summary>
        public void PushStringSmn(string messages)
        {
            if (null == m_CutBuilder)
            {
                PushMessage(messages);
            }
            else
            {
                m_CutBuilder.PushString(messages);
            }
        }
        //【アヌビス】は！タフネスが上がった！
        public void PushSkillAF(Character mns)
        {
            // メッセージ
            {
                string str = MLTable.GetString(3385);
                str = str.Replace("[MONSTER_01]", mns.GetName());
                if (null == m_CutBuilder)
                {
                    PushMessage(str);
                }
                else
                {
                    m_CutBuilder.PushString(str);
                }
            }
        }

        //【アヌビス】は！プロテクションが上がった！
        public void PushSkillPR(Character mns)
        {
            // メッセージ
            {
                string str = MLTable.GetString(3386);
                str = str.Replace("[MONSTER_01]", mns.GetName());
                if (null == m_CutBuilder)
                {
                    PushMessage(str);
                }
                else
                {
                    m_CutBuilder.PushString(str);
                }
            }
        }
        //【アヌビス】は！無敵になっている！
        public void PushSkillIV(Character mns)
        {
            // メッセージ
            {
                string str = MLTable.GetString(3387);
                str = str.Replace("[MONSTER_01]", mns.GetName());
                if (null == m_CutBuilder)
                {
                    PushMessage(str);
                }
                else
                {
                    m_CutBuilder.PushString(str);
                }
            }
        }

        /// <summary>
        /// Builds the text for a skill buff. type picks the subject text str from str_id, and kind
        /// picks the sentence template. val decides whether a value-bearing template is used. The
        /// subject fills [KIND_01] and the name fills [MONSTER_01]. The EFFECTIVE and WAIT kinds
        /// return an empty string.
        /// </summary>
        private string SklBuffEffectString(string monstername, int type, int kind, int val)
        {
            // Example: a negative type becomes 0, and anything above TYPE_MAX - 1 becomes TYPE_MAX
            // - 1, so str_id is indexed by the clamped value.
            type = System.Math.Max(type, 0);
            type = System.Math.Min(type, (int)(Report.BTL_SKL_BUF_TYPE.TYPE_MAX -1));


            // "【アヌビス】の["
            // "【アヌビス】の]["
            // ["]上昇した！
            // ["]低下した！
            // ["]回復した！
            // ["]増加した！
            // ["]減少した！
            // ["]回復しなくなった！
            // ["]上昇しなくなった！
            // ["]低下しなくなった！
            // "による与ダメージが"%上昇した！
            // "による被ダメージが"%低下した！
            // "による回復量が"%上昇した！
            // "による回復量が"%低下した！
            // "による蘇生回復量が"%上昇した！
            // "による蘇生回復量が"%低下した！
            // "による回復量が"%増加した！
            // "による回復量が"%減少した！
            // ・ＨＰが"/ｔに回復する状態を付与した！       18
            // ・引き寄せ攻撃を行った！                        19
            // ・受ける物理ダメージを軽減した！                20
            // ・受ける特殊ダメージを軽減した！                21
            // ・攻撃を４回攻撃に変化した！                22



            ushort[] str_id = 
                {
                    3388 // "【アヌビス】の["
                  , 3389 // "【アヌビス】の]["
                  , 3390 // ["]がアップした！
                  , 3391 // ["]がダウンした！
                  , 3392 // ["]回復した！
                  , 3393 // ["]増加した！
                  , 3394 // ["]減少した！
                  , 3395 // ["]回復しなくなった！
                  , 3396 // ["]上昇しなくなった！
                  , 3397 // ["]低下しなくなった！
                  , 3398 // "による与ダメージが"%上昇した！
                  , 3399 // "による被ダメージが"%低下した！
                  , 3400 // "による回復量が"%上昇した！
                  , 3401 // "による回復量が"%低下した！
                  , 3402 // "による蘇生回復量が"%上昇した！
                  , 3403 // "による蘇生回復量が"%低下した！
                  , 3404 // "による回復量が"%増加した！
                  , 3405 // "による回復量が"%減少した！
                  , 3458 // ・ＨＰが"/ｔに回復する状態を付与した！       18
                  , 3459 // ・引き寄せ攻撃を行った！                        19
                  , 3460 // ・受ける物理ダメージを軽減した！                20
                  , 3461 // ・受ける特殊ダメージを軽減した！                21
                  , 3462 // ・攻撃を４回攻撃に変化した！                22
                };
            string str = MLTable.GetString(str_id[type]);

            // kind is clamped to the nine entries of the tables below.
            kind = System.Math.Max(kind, 0);
            kind = System.Math.Min(kind, (int)(Report.BTL_SKL_BUF_KIND.MAX - 1));

            if(((int)Report.BTL_SKL_BUF_KIND.EFFECTIVE) == kind ||
                ((int)Report.BTL_SKL_BUF_KIND.WAIT) == kind)
            {
                // PushSkillBuff treats this empty result as nothing to show.
                return string.Empty;
            }

            // 値が0以外だったらパーセントや回数文字を付与する。
            if (0 != val)
            {
                ushort[] val_str_id =
                { 3406
                  , 3406
                  , 3414 // ["%がアップした！
                  , 3415 // ["%がダウンした！
                  , 3416 // ["/ｔに回復した！
                  , 3417 // ["を増加した！
                  , 3406
                  , 3406
                  , 3406
                };
                // The COUNT and RECOVER kinds use a template that also takes [VALUE_01]. Other
                // kinds with a nonzero val use val_str_id and show no number.
                if (((int)Report.BTL_SKL_BUF_KIND.COUNT) == kind ||
                    ((int)Report.BTL_SKL_BUF_KIND.RECOVER) == kind)
                {
                    // Only the magnitude of val is shown.
                    float valabs = System.Math.Abs(val);
                    string valStr;

                    switch ((Report.BTL_SKL_BUF_TYPE)type)
                    {
                        // Turn-type buffs print the whole number, so val -3 gives 3. Every other
                        // type divides by 10 and goes into template 3418, so val 25 gives 2.5.
                        case Report.BTL_SKL_BUF_TYPE.WAIT_TURN:
                        case Report.BTL_SKL_BUF_TYPE.EFFECTIVE_TURN:
                            valStr = ((int)(valabs)).ToString();
                            break;
                        default:
                            valStr = MLTable.GetString(3418);
                            valStr = valStr.Replace("[VALUE_01]", (valabs / 10.0f).ToString());
                            break;
                    }

                    string tipStr;
                    // ･ＨＰが"/ｔに回復する状態を付与した！       
                    if(((int)Report.BTL_SKL_BUF_KIND.RECOVER) == kind)
                    {
                        tipStr = MLTable.GetString(3412);
                    }
                    else // ･攻撃を４回攻撃に変化した！                
                    {
                        tipStr = MLTable.GetString(3413);
                    }

                    tipStr = tipStr.Replace("[MONSTER_01]", monstername);
                    tipStr = tipStr.Replace("[KIND_01]", str);
                    tipStr = tipStr.Replace("[VALUE_01]", valStr);

                    return tipStr;
                }
                else
                {
                    string tipStr = MLTable.GetString(val_str_id[kind]);
                    tipStr = tipStr.Replace("[MONSTER_01]", monstername);
                    tipStr = tipStr.Replace("[KIND_01]", str);

                    return tipStr;
                }
            }
            else
            {
                // With val 0, the template depends on kind alone and comes from a separate table
                // of the same length.
                ushort[] val0_str_id =
                { 3406
                  , 3407
                  , 3408
                  , 3409
                  , 3410
                  , 3411
                  , 3406
                  , 3406
                  , 3406
                };

                string tipStr = MLTable.GetString(val0_str_id[kind]);
                tipStr = tipStr.Replace("[MONSTER_01]", monstername);
                tipStr = tipStr.Replace("[KIND_01]", str);

                return tipStr;
            }
        }

        /// <summary>
        /// Nothing is pushed when the text is empty, which happens for the EFFECTIVE and WAIT
        /// kinds. Otherwise the text joins the pending builder or the current cut.
        /// </summary>
        public void PushSkillBuff(Character mns, SklBufferData buff)
        {
            string str = SklBuffEffectString(mns.GetName(), (int)buff.m_Type, (int)buff.m_Kind, buff.m_Val);
            if(0 >= str.Length)
            {
                return;
            }
            if(null == m_CutBuilder)
            {
                PushMessage(str);
            }
            else
            {
                m_CutBuilder.PushString(str);
            }
        }

    }
}
