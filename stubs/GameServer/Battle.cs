// Stand-in for the game server: the battle, played by the server as the client's battle scene expects
// (the order of the messages follows the first commit's offline emulator fcServerBattleRoom): after
// ActiveBattleReq the status Wait (TeamHeroHPAck when heroes start hurt), Move (stamina maps), then per
// sector Run, the enemy team (SetBattleTeamAck) and the attack order (SetNormalAttackOrderListAck); then one action at a
// time: BattleAttackActionAck and SetHeroBattleStatusAck (hit points after the hit, damage from the
// data's Character/LevelStat stats and Skill rows), the next action once the client reports the end
// of the last one (BattleAttackActionEndReq) or its play time has passed; when every enemy of a sector
// has fallen the status Reward and the next sector, after the last one GameClear; when every hero has
// fallen GameOver. The result (RewardAck) and the clear record follow; FinishBattleReq ends the battle.
//
// One battle serves every mode. Other modes start theirs with
//
//     Battle battle = StartBattle(planetKey, mission, heroes, waves);   // on this Connection
//     battle.Ended += b => { ... b.Won ... b.DamageDealt ... };        // the mode's own result
//     Send(new StartBattleAck { ... planet, mission, teamID = 0 ... }); // or the mode's own start reply
//
// `heroes`: the player's fighters (Battle.DeckHeroes(data, player, deck ids) makes them from the player's heroes);
// `waves`: the enemy teams, one a sector (Battle.MissionWaves(data, planetKey, mission) reads MonsterTeam rows,
// Battle.Fighter(data, key, level, slot) makes one). The client then loads the battle scene and sends
// ActiveBattleReq; the rest (controls, revive, finish) is answered here. A mode that answers
// FinishBattleReq itself sets battle.OwnFinish and handles Ended.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxlaBex;

namespace GameServer
{
    /// <summary>The player's clear record (GetPlayerBattleRecordAck).</summary>
    public partial class Player
    {
        /// <summary>Normal planet key to its stage step: the missions cleared on it (SetPlayerStageInfoAck).</summary>
        public Dictionary<int, int> StageSteps = new Dictionary<int, int>();
        /// <summary>Planet key to the names of the first clear of each of its missions (dungeon history).</summary>
        public Dictionary<int, string> FirstClears = new Dictionary<int, string>();
        /// <summary>Cleared missions: planet * 100 + mission to the number of clears.</summary>
        public Dictionary<int, int> Clears = new Dictionary<int, int>();
        /// <summary>The time-attack buff in force and its end; the one the last run offered (RewardAck EventBuff).</summary>
        public int TimeAttackBuffKey;
        public DateTime TimeAttackBuffUntil;
        public int TimeAttackBuffOffer;
        /// <summary>The wanted boss: its continent (0: none), grade, the mission it came on, its Reward row, hit points left and end.</summary>
        public int WantedContinent, WantedGrade, WantedMission, WantedBoss, WantedHp;
        public DateTime WantedUntil;
        /// <summary>The planets whose first clear reward was paid.</summary>
        public HashSet<int> PlanetsPaid = new HashSet<int>();
    }

    /// <summary>The clears of every player, for the clear histories and first-clear names.</summary>
    public partial class Server
    {
        public class Clear
        {
            public string Name;
            public MiniHeroInfo[] Heroes;
        }

        readonly Dictionary<string, List<Clear>> _clears = new Dictionary<string, List<Clear>>();

        public void AddClear(string key, string name, Fighter[] heroes)
        {
            var clear = new Clear
            {
                Name = name,
                Heroes = heroes.Select(h => h == null ? new MiniHeroInfo() : new MiniHeroInfo { _id = h.HeroId, _key = (ushort)h.Key, _level = h.Level }).ToArray(),
            };
            lock (_clears)
            {
                if (!_clears.TryGetValue(key, out var list))
                    _clears[key] = list = new List<Clear>();
                list.Add(clear);
            }
        }

        /// <summary>The clears of a mission, first first.</summary>
        public List<Clear> Clears(string key)
        {
            lock (_clears)
                return _clears.TryGetValue(key, out var list) ? list.ToList() : new List<Clear>();
        }
    }

    /// <summary>One hero or monster in a battle: its slot, data and running values.</summary>
    public class Fighter
    {
        public int Team;
        public int Slot;
        public short Key;
        public short Level;
        public ulong HeroId;
        public int Hp;
        public int MaxHp;
        public int Attack;
        public int Defense;
        public int Speed;
        public int Grade;
        public int Gauge;
        public float PlayTime;
        public List<int> Skills = new List<int>();
        /// <summary>Skill key to the battle time (seconds) it can be used again.</summary>
        public Dictionary<int, float> Ready = new Dictionary<int, float>();
        public int StunTurns;

        public int Uid { get { return (Team << 4) | (Slot + 1); } }
        public bool Live { get { return Hp > 0; } }
    }

    public class Battle
    {
        readonly Connection _connection;
        readonly StartData _data;
        public readonly Player Player;
        public readonly int PlanetKey;
        public readonly int Mission;
        public readonly Dictionary<string, object> Planet;
        public readonly Fighter[] Heroes;
        public readonly List<Fighter[]> Waves;
        public Fighter[] Enemies = new Fighter[5];
        public int Sector;
        public bool Won;
        public bool Over;
        public bool Finished;
        /// <summary>The damage the player's heroes dealt (raids rank by it).</summary>
        public long DamageDealt;
        /// <summary>The mode answers FinishBattleReq itself (through Ended).</summary>
        public bool OwnFinish;
        public event Action<Battle> Ended;
        /// <summary>A blow of the player's heroes has landed (after its SetHeroBattleStatusAck): its damage.</summary>
        public event Action<long> Dealt;
        /// <summary>Auto battle: off until the battle screen sends AutoBattleReq (its toggle on).</summary>
        public bool Auto;
        public float TimeScale = 1f;
        public int RevivalCount;
        /// <summary>Time attack (Planet MissionType TimeAttack): the level reached (1 at the start), score and monsters downed.</summary>
        public int ClearLevel = 1, Score, Kills;

        readonly object _lock = new object();
        readonly Random _random = new Random();
        int _actionCount;
        int _actionEnds;
        bool _active;
        float _battleTime;
        readonly Queue<int> _playerSkills = new Queue<int>();

        public Battle(Connection connection, StartData data, Player player, int planetKey, int mission, Fighter[] heroes, List<Fighter[]> waves)
        {
            _connection = connection;
            _data = data;
            Player = player;
            PlanetKey = planetKey;
            Mission = mission;
            Planet = data.Row("Planet", planetKey);
            Heroes = heroes;
            Waves = waves;
            // The guild buffs the player used, while they last, raise its heroes' stats as the game's
            // fcCharacterStates.SetEventBuffStat with fcCharacterObject's totals: Attack, Defense and HP
            // by Param1 percent, AttackSpeed by Param1 (the server has no stats for the other types).
            foreach (var buff in player.GuildBuffs.Where(b => b.Value > DateTime.UtcNow).Select(b => data.Row("EventBuff", b.Key)).Where(r => r != null).ToList())
            {
                string type = (string)buff["BuffType"];
                int value = (int)buff["Param1"];
                foreach (Fighter hero in heroes.Where(h => h != null))
                {
                    int attack = hero.Attack, defense = hero.Defense, hp = type == "HP" ? hero.MaxHp * value / 100 : 0;
                    hero.Attack += type == "Attack" ? attack * value / 100 : 0;
                    hero.Defense += type == "Defense" ? defense * value / 100 : 0;
                    hero.MaxHp += hp;
                    hero.Hp += hp;
                    hero.Speed += type == "AttackSpeed" ? value : 0;
                    connection.Log("   guild buff " + buff["Key"] + " (" + type + " " + value + "): hero " + hero.Key + " attack " + attack + " -> " + hero.Attack + ", defense " + defense + " -> " + hero.Defense);
                }
            }
        }

        public string Mode { get { return Planet != null ? (string)Planet["MissionType"] : "Normal"; } }

        /// <summary>Stamina maps (Normal, Hell, Event, Wanted) play a move between sectors; the others use energy.</summary>
        public bool UseStamina { get { return Mode == "Normal" || Mode == "Hell" || Mode == "Event" || Mode == "Wanted"; } }

        // ---- time attack ----
        //
        // The waves of the mission come again and again while the time lasts: OtherData TimeAttackTime
        // seconds of battle time (Move, Run, Reward), TimeAttackClearTime more for each wave cleared.
        // The score counts as the client's own (fcBattleManagerBase.ComputeAttackModeScore): a wave
        // cleared the new level times TimeAttackScoreClear, a monster down its hit points times
        // TimeAttackScoreMonsterHpRate, at the end each hero standing TimeAttackScoreLiveHero.
        // TimeAttackModeInfoAck tells the client the time left, level, score and kills; when the time
        // is up the battle is won (GameClear) and Reward records the run. The client counts the same
        // on its own; the server's numbers, sent at each level and at the end, set them right.

        public bool TimeAttack { get { return Mode == "TimeAttack"; } }

        public float SettingFloat(string name)
        {
            var row = _data.Rows("OtherData").Find(r => (string)r["Name"] == name);
            return row != null ? (float)row["Float1"] : 0f;
        }

        /// <summary>The battle seconds left of a time attack (the first 2 s wait does not count).</summary>
        float TimeLeft
        {
            get { return SettingFloat("TimeAttackTime") + (ClearLevel - 1) * SettingFloat("TimeAttackClearTime") - Math.Max(0f, _battleTime - 2f); }
        }

        bool TimeUp { get { return TimeAttack && TimeLeft <= 0f; } }

        // ---- the dark dungeon's time ----
        //
        // A dark dungeon fight lasts OtherData DarkDungeonFailTime seconds of battle time, counted as the
        // client's clock counts it (fcBattleManagerBase: in Move, Run and Reward, so from the end of the
        // first 2 s wait), again from a retry (a revival); when it runs out the fight is lost (GameOver).
        float _darkDungeonClock = 2f;

        bool DarkDungeonTimeUp { get { return Mode == "DarkDungeon" && _battleTime - _darkDungeonClock >= _data.Setting("DarkDungeonFailTime"); } }

        /// <summary>A wave cleared (after the status Reward, on which the client counts it too).</summary>
        void ClearTimeAttackLevel()
        {
            ClearLevel++;
            Score += ClearLevel * _data.Setting("TimeAttackScoreClear");
            SendTimeAttackInfo();
        }

        void SendTimeAttackInfo()
        {
            Send(new TimeAttackModeInfoAck { tmp1 = (long)Player.No, timeattack_battle_time = Math.Max(0f, TimeLeft), timeattack_clear_level = ClearLevel, timeattack_score = Score, timeattack_kill_count = Kills });
        }

        // ---- making the teams from the data ----

        /// <summary>A fighter of a Character row at a level: HP, attack and defense grow by its LevelStat row a level.</summary>
        public static Fighter Fighter(StartData data, int key, int level, int slot, int team)
        {
            var row = data.Row("Character", key);
            if (row == null)
                return null;
            var growth = data.Row("LevelStat", (int)row["LevelStat"]);
            float Grow(string column) { return growth != null ? (float)growth[column] * (level - 1) : 0f; }
            var fighter = new Fighter
            {
                Team = team,
                Slot = slot,
                Key = (short)key,
                Level = (short)level,
                MaxHp = (int)row["HP"] + (int)Grow("HP"),
                Attack = (int)row["Attack"] + (int)Grow("Attack"),
                Defense = (int)row["Defense"] + (int)Grow("Defense"),
                Speed = Math.Max(1, (int)row["AttackSpeed"]),
                PlayTime = (float)row["AttackPlayTime"],
                Grade = Enum.TryParse((string)row["Grade"], out fcE_GRADE_TYPE grade) ? (int)grade : 0,
            };
            fighter.Hp = fighter.MaxHp;
            foreach (string column in new[] { "Skill1", "Skill2", "Skill3" })
            {
                int skill = (int)row[column];
                var skillRow = skill > 0 ? data.Row("Skill", skill) : null;
                if (skillRow != null)
                {
                    fighter.Skills.Add(skill);
                    fighter.Ready[skill] = (int)skillRow["StartTime"];
                }
            }
            return fighter;
        }

        /// <summary>The player's fighters (team 0) from the heroes of a deck's slots (0: empty).</summary>
        public static Fighter[] DeckHeroes(StartData data, Player player, ulong[] deck)
        {
            var fighters = new Fighter[5];
            for (int slot = 0; slot < 5 && slot < deck.Length; slot++)
            {
                Hero hero = player.Heroes.Find(h => h.Id == deck[slot] && deck[slot] != 0);
                if (hero == null)
                    continue;
                fighters[slot] = Fighter(data, hero.Key, hero.Level, slot, 0);
                if (fighters[slot] != null)
                    fighters[slot].HeroId = hero.Id;
            }
            return fighters;
        }

        /// <summary>The enemy teams (team 1) of a mission: its MonsterTeam rows in key order, each row SectorCount sectors.</summary>
        public static List<Fighter[]> MissionWaves(StartData data, int planetKey, int mission, int levelUp = 0)
        {
            var waves = new List<Fighter[]>();
            foreach (var row in data.Rows("MonsterTeam").Where(r => (int)r["PlanetKey"] == planetKey && (int)r["Mission"] == mission).OrderBy(r => (int)r["Key"]))
            {
                for (int sector = 0; sector < Math.Max(1, (int)row["SectorCount"]); sector++)
                {
                    var team = new Fighter[5];
                    for (int slot = 0; slot < 5; slot++)
                    {
                        int key = (int)row["Monster" + (slot + 1)];
                        if (key > 0)
                            team[slot] = Fighter(data, key, (int)row["Level"] + levelUp, slot, 1);
                    }
                    waves.Add(team);
                }
            }
            return waves;
        }

        /// <summary>A hero for the client's SetBattleTeamAck.</summary>
        static HeroInfo Info(Fighter fighter)
        {
            var info = new HeroInfo();
            if (fighter != null)
            {
                info.id = fighter.HeroId;
                info.key = fighter.Key;
                info.level = fighter.Level;
            }
            return info;
        }

        // ---- the client's requests ----

        /// <summary>ActiveBattleReq: the battle scene is loaded; the server plays the battle on a thread of its own.</summary>
        public void Activate()
        {
            lock (_lock)
            {
                if (_active)
                    return;
                _active = true;
            }
            var thread = new Thread(Run) { IsBackground = true, Name = "battle" };
            thread.Start();
        }

        public void ActionEnd()
        {
            lock (_lock)
            {
                _actionEnds++;
                Monitor.PulseAll(_lock);
            }
        }

        public void UsePlayerSkill(int index)
        {
            lock (_lock)
                _playerSkills.Enqueue(index);
        }

        public void CancelPlayerSkill(int index)
        {
            lock (_lock)
            {
                var left = _playerSkills.Where(i => i != index).ToList();
                _playerSkills.Clear();
                left.ForEach(_playerSkills.Enqueue);
            }
        }

        /// <summary>The heroes stand up again with full hit points (revival in battle); the battle goes on.</summary>
        public void Revive()
        {
            lock (_lock)
            {
                foreach (Fighter hero in Heroes.Where(h => h != null))
                {
                    hero.Hp = hero.MaxHp;
                    hero.StunTurns = 0;
                }
                RevivalCount++;
                _darkDungeonClock = _battleTime;
                Over = false;
                Monitor.PulseAll(_lock);
            }
        }

        // ---- the battle itself ----

        void Send(PacketBase packet)
        {
            _connection.Send(packet);
        }

        void Status(fcE_BATTLE_STATUS status)
        {
            Send(new BattleStatusAck { status = (byte)status });
        }

        /// <summary>Waits this many seconds of battle time: real seconds times the client's time scale (0 while stopped).</summary>
        void Pause(float seconds)
        {
            WaitBattleTime(seconds, () => false);
            lock (_lock)
                _battleTime += seconds;
        }

        /// <summary>Waits for the client's end of the last action (at most its play time and half a second more).</summary>
        void WaitActionEnd(int ends, float playTime)
        {
            WaitBattleTime(playTime + 0.5f, () => _actionEnds > ends);
            lock (_lock)
                _battleTime += playTime;
        }

        void WaitBattleTime(float seconds, Func<bool> done)
        {
            lock (_lock)
            {
                DateTime last = DateTime.UtcNow;
                while (!Finished && seconds > 0 && !done())
                {
                    Monitor.Wait(_lock, 50);
                    DateTime now = DateTime.UtcNow;
                    seconds -= (float)(now - last).TotalSeconds * TimeScale;
                    last = now;
                }
            }
        }

        void Run()
        {
            try
            {
                Status(fcE_BATTLE_STATUS.Wait);
                if (Heroes.Any(h => h != null && h.Hp < h.MaxHp))
                    Send(new TeamHeroHPAck { team_id = 0, hp = Heroes.Select(h => h != null ? h.Hp : 0).ToArray() }); // the dark dungeon's vitality
                Pause(2f);
                if (TimeAttack)
                    SendTimeAttackInfo();
                for (Sector = 0; Sector < Waves.Count && !Finished && !TimeUp; Sector++)
                {
                    if (Sector > 0 || UseStamina)
                    {
                        Status(fcE_BATTLE_STATUS.Move);
                        Pause(2f);
                    }
                    Enemies = Waves[Sector];
                    foreach (Fighter f in Enemies.Concat(Heroes).Where(f => f != null))
                        f.Gauge = 0;
                    // Run first: the client's Run clears the enemy team it holds, the team then makes the new one (fcServerBattleRoom).
                    Status(fcE_BATTLE_STATUS.Run);
                    Send(new SetBattleTeamAck { team_id = 1, sector = (byte)(Sector + 1), hero_data = Enemies.Select(Info).ToArray() });
                    SendOrder();
                    Pause(2f);
                    while (!Finished)
                    {
                        if (!Heroes.Any(h => h != null && h.Live) || DarkDungeonTimeUp)
                        {
                            if (DarkDungeonTimeUp)
                                _connection.Log("   dark dungeon time out");
                            Over = true;
                            Status(fcE_BATTLE_STATUS.GameOver);
                            Reward(false);
                            // A revival (RequestRevivalHeroesInBattleReq) lets the battle go on.
                            lock (_lock)
                            {
                                while (Over && !Finished)
                                    Monitor.Wait(_lock);
                            }
                            if (Finished)
                                return;
                            Status(fcE_BATTLE_STATUS.Run);
                            Send(new SetBattleTeamAck { team_id = 1, sector = (byte)(Sector + 1), hero_data = Enemies.Select(Info).ToArray() });
                            SendOrder();
                            continue;
                        }
                        if (!Enemies.Any(e => e != null && e.Live) || TimeUp)
                            break;
                        Act();
                    }
                    if (Finished)
                        return;
                    if (TimeUp)
                        break;
                    if (TimeAttack && Sector + 1 >= Waves.Count)
                        Waves.AddRange(MissionWaves(_data, PlanetKey, Mission, ClearLevel)); // again, a level higher
                    if (Sector + 1 < Waves.Count)
                    {
                        Status(fcE_BATTLE_STATUS.Reward);
                        if (TimeAttack)
                            ClearTimeAttackLevel();
                        Pause(2f);
                    }
                }
                if (Finished)
                    return;
                Won = true;
                Status(fcE_BATTLE_STATUS.GameClear);
                if (TimeAttack)
                {
                    // The heroes still standing score too (fcBattleManagerBase.ComputeAttackModeScore Survival).
                    Score += Heroes.Count(h => h != null && h.Live) * _data.Setting("TimeAttackScoreLiveHero");
                    SendTimeAttackInfo();
                }
                Reward(true);
            }
            catch (Exception e)
            {
                _connection.Log("   battle stopped: " + e.Message);
            }
        }

        /// <summary>The live fighters by their gauge: who acts next first.</summary>
        List<Fighter> Order()
        {
            return Heroes.Concat(Enemies).Where(f => f != null && f.Live)
                .OrderByDescending(f => f.Gauge).ThenBy(f => f.Team).ThenBy(f => f.Slot).ToList();
        }

        void SendOrder()
        {
            var order = Order().Take(10).ToList();
            var ack = new SetNormalAttackOrderListAck { count = (byte)order.Count };
            for (int i = 0; i < order.Count; i++)
                ack.battle_id[i] = (byte)order[i].Uid;
            Send(ack);
        }

        /// <summary>One action: the fighter whose gauge reaches 100 first uses a ready skill or attacks.</summary>
        void Act()
        {
            var live = Order();
            while (!live.Any(f => f.Gauge >= 100))
                live.ForEach(f => f.Gauge += f.Speed / 10 + 1);
            Fighter actor = live.Where(f => f.Gauge >= 100).OrderByDescending(f => f.Gauge).ThenBy(f => f.Team).ThenBy(f => f.Slot).First();
            actor.Gauge -= 100;
            int ends;
            lock (_lock)
                ends = _actionEnds;
            if (actor.StunTurns > 0)
            {
                actor.StunTurns--;
                SendOrder();
                return;
            }

            int skill = ChooseSkill(actor);
            var skillRow = skill > 0 ? _data.Row("Skill", skill) : null;
            string target = skillRow != null ? (string)skillRow["Target"] : "Enemy";
            Fighter[] foes = actor.Team == 0 ? Enemies : Heroes;
            Fighter[] friends = actor.Team == 0 ? Heroes : Enemies;
            List<Fighter> targets;
            if (target == "EnemyAll")
                targets = foes.Where(f => f != null && f.Live).ToList();
            else if (target.StartsWith("Our"))
                targets = friends.Where(f => f != null && f.Live).ToList();
            else
                targets = foes.Where(f => f != null && f.Live).Take(1).ToList();

            var statuses = new List<HeroBattleStatus>();
            long dealt = DamageDealt;
            string effect = skillRow != null ? (string)skillRow["AbnormalType"] : "Damage";
            foreach (Fighter t in targets)
            {
                int change;
                byte apply = (byte)fcABNORMAL_APPLY_TYPE.First;
                if (effect == "Heal")
                {
                    change = Math.Min(t.MaxHp - t.Hp, (int)skillRow["Val_Num"] + (int)((float)skillRow["Level_Num"] * (actor.Level - 1)));
                    apply = (byte)fcABNORMAL_APPLY_TYPE.TermApply;
                }
                else if (effect == "Defense")
                {
                    change = 0;
                    t.Defense += (int)skillRow["Val_Num"] + (int)((float)skillRow["Level_Num"] * (actor.Level - 1));
                    apply = (byte)fcABNORMAL_APPLY_TYPE.TermApply;
                }
                else
                {
                    int damage = Damage(actor, t);
                    if (skillRow != null)
                        damage = Math.Max(1, damage * (int)skillRow["Damage_Rate"] / 100 + (effect == "Damage" ? (int)skillRow["Val_Num"] + (int)((float)skillRow["Level_Num"] * (actor.Level - 1)) : 0));
                    change = -Math.Min(damage, t.Hp);
                    if (effect == "Stun" && _random.Next(100) < (int)skillRow["Val_Rate"])
                        t.StunTurns = Math.Max(1, (int)skillRow["Turn"]);
                    if (actor.Team == 0)
                        DamageDealt += -change;
                }
                t.Hp += change;
                if (!t.Live)
                    apply = (byte)fcABNORMAL_APPLY_TYPE.Dead;
                if (!t.Live && t.Team == 1 && TimeAttack)
                {
                    // A monster down scores its hit points times OtherData TimeAttackScoreMonsterHpRate (Kill).
                    Kills++;
                    Score += (int)(t.MaxHp * SettingFloat("TimeAttackScoreMonsterHpRate"));
                }
                statuses.Add(new HeroBattleStatus
                {
                    battle_id = t.Uid,
                    hp = t.Hp,
                    plus_hp = change,
                    skill_key = skill,
                    apply_type = apply,
                    damageType = (byte)fcDAMAGE_TYPE.Normal,
                });
            }
            float playTime = skillRow != null ? (float)skillRow["PlayTime"] : actor.PlayTime;
            if (skillRow != null)
            {
                actor.Ready[skill] = _battleTime + (int)skillRow["Cooltime"];
                Send(new BattleUsePlayerSkillAck { ack_type = 3, use_index = actor.Uid, skill_key = skill }); // UseSkillAI
            }
            var action = new BattleAttackActionAck
            {
                attacker_battle_id = actor.Uid,
                use_skill_key = skill,
                action_count = _actionCount,
                target_count = (byte)targets.Count,
            };
            for (int i = 0; i < targets.Count && i < 5; i++)
                action.target_battle_id[i] = (byte)targets[i].Uid;
            Send(action);
            var status = new SetHeroBattleStatusAck
            {
                attacker_battle_id = actor.Uid,
                use_skill_key = skill,
                action_count = _actionCount,
                target_count = (byte)statuses.Count,
            };
            for (int i = 0; i < statuses.Count && i < 10; i++)
                status.target_status[i] = statuses[i];
            Send(status);
            if (DamageDealt > dealt)
                Dealt?.Invoke(DamageDealt - dealt);
            _actionCount++;
            SendOrder();
            WaitActionEnd(ends, playTime);
        }

        /// <summary>
        /// A ready skill: the player's heroes use theirs when the player asked (a skill button) or in
        /// auto battle; the enemies use theirs whenever ready.
        /// </summary>
        int ChooseSkill(Fighter actor)
        {
            int ready = actor.Skills.FirstOrDefault(s => actor.Ready[s] <= _battleTime);
            if (actor.Team != 0)
                return ready;
            lock (_lock)
            {
                // A skill button's index: slot + 5 * the hero's skill number (0 its first skill).
                if (_playerSkills.Count > 0 && _playerSkills.Peek() % 5 == actor.Slot)
                {
                    int index = _playerSkills.Dequeue() / 5;
                    if (index < actor.Skills.Count)
                        return actor.Skills[index];
                }
            }
            return Auto ? ready : 0;
        }

        /// <summary>The damage formula of the game: attack - attack * defense / (100 + defense), within +-10%, at least 1.</summary>
        int Damage(Fighter attacker, Fighter target)
        {
            int damage = attacker.Attack - attacker.Attack * target.Defense / (100 + target.Defense);
            if (damage > 1)
                damage = (int)(damage * (0.9 + _random.NextDouble() * 0.2));
            return Math.Max(1, damage);
        }

        /// <summary>
        /// The result: exp for the player (fcFormula.AddPlayerExp: halved for a loss), and on a win
        /// the clear record and the mission's reward (its MonsterTeam RewardKey group, gold or an item).
        /// </summary>
        void Reward(bool win)
        {
            var reward = win ? Connection.RewardOf(_data, Waves.Count > 0 ? _data.Rows("MonsterTeam").Where(r => (int)r["PlanetKey"] == PlanetKey && (int)r["Mission"] == Mission).Select(r => (int)r["RewardKey"]).FirstOrDefault() : 0, _random) : null;
            // A running Gold Rush (game event ADD_GOLD_DROP_RATE) and a time-attack buff in force
            // (EventBuff AllGoldDrop) add their percents to the battle's gold.
            if (reward != null && reward.Item1 == fcE_REWARD_TYPE.Gold)
                reward = Tuple.Create(reward.Item1, reward.Item2 * (100 + _connection.EventValue(fcE_GAME_EVENT_REWARD_TYPE.ADD_GOLD_DROP_RATE)
                    + _connection.TimeAttackBuffValue(Player, "AllGoldDrop")) / 100);
            if (win && TimeAttack)
                reward = _connection.RecordTimeAttack(this, _random);
            if (win)
                _connection.RecordClear(this);
            Send(new RewardAck
            {
                reward_time = (byte)fcE_REWARD_TIME.BattleClear,
                reward_type = (byte)(reward != null ? reward.Item1 : fcE_REWARD_TYPE.None),
                reward_value = reward != null ? reward.Item2 : 0,
            });
            if (reward != null)
                _connection.GiveReward(Player, reward.Item1, reward.Item2);
            if (Planet == null || (int)Planet["Key"] != 111)
                _connection.AddPlayerExp(Player, Connection.PlayerExp(Mode, Planet, Mission, win));
            if (win)
            {
                // The heroes' exp (fcFormula.AddHeroExp): (int)(level * (grade + 1) * 1.4) * 2 a
                // monster fought, times the planet's PlusHeroExpRate, for each hero still standing.
                int exp = Waves.SelectMany(w => w).Where(f => f != null).Sum(f => (int)(f.Level * (f.Grade + 1) * 1.4f) * 2);
                exp = (int)(exp * (Planet != null ? (float)Planet["PlusHeroExpRate"] : 1f));
                _connection.AddHeroExp(Player, Heroes.Where(h => h != null && h.Live).Select(h => h.HeroId), exp);
            }
            Ended?.Invoke(this);
        }

        /// <summary>FinishBattleReq: the battle stops where it is.</summary>
        public void Finish()
        {
            lock (_lock)
            {
                Finished = true;
                Monitor.PulseAll(_lock);
            }
        }
    }

    public partial class Connection
    {
        /// <summary>The battle of this connection (null when none is running).</summary>
        public Battle Battle;

        /// <summary>Starts a battle of the player's (see Battle.cs at the top); the client starts it with ActiveBattleReq.</summary>
        public Battle StartBattle(int planetKey, int mission, Fighter[] heroes, List<Fighter[]> waves)
        {
            Battle?.Finish();
            Battle = new Battle(this, _server.Accounts.Start, _account.Player, planetKey, mission, heroes, waves);
            return Battle;
        }

        [On(PacketType.Packet_StartBattleReq)]
        void StartBattle(StartBattleReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            var planet = data.Row("Planet", req.planet);
            int mission = req.mission;
            string mode = planet != null ? (string)planet["MissionType"] : string.Empty;
            var ack = new StartBattleAck { planet = req.planet, mission = (ushort)mission };
            if (planet == null)
            {
                ack.result = (byte)fcE_START_BATTLE_ACK_TYPE.NoDungeon;
                Send(ack);
                return;
            }
            if (mode == "Dungeon")
            {
                // A dungeon is played floor by floor: the next one after the last cleared.
                mission = player.ClearDungeon + 1;
                ack.mission = (ushort)mission;
            }
            // A Wanted map's mission is the continent of the player's wanted boss (WantedWaves).
            var waves = mode == "Wanted" ? WantedWaves(player, mission) : Battle.MissionWaves(data, req.planet, mission);
            if (waves.Count == 0)
            {
                ack.result = (byte)fcE_START_BATTLE_ACK_TYPE.NoDungeon;
                Send(ack);
                return;
            }
            if ((ack.result = (byte)RaidRefusal(player, mode)) != 0)
            {
                Send(ack); // a raid not running, or its fights used (Raids.cs)
                return;
            }
            // The cost: the mission's first MonsterTeam UserValue (the planet's UseValue for mission 0 or a map without rows, the wanted boss's).
            var first = data.Rows("MonsterTeam").Where(r => (int)r["PlanetKey"] == req.planet && (int)r["Mission"] == mission).OrderBy(r => (int)r["Key"]).FirstOrDefault();
            int cost = mission == 0 || first == null ? (int)planet["UseValue"] : (int)first["UserValue"];
            bool stamina = mode == "Normal" || mode == "Hell" || mode == "Event" || mode == "Wanted";
            _server.Accounts.Refill(player, DateTime.UtcNow, out int nextEnergy, out int nextStamina);
            lock (player)
            {
                if ((stamina ? player.Stamina : player.Energy) < cost)
                {
                    Log("   planet " + req.planet + " mission " + mission + ": " + (stamina ? "stamina " + player.Stamina : "energy " + player.Energy) + " < " + cost);
                    Send(new NotEnoughEnergyStaminaAck
                    {
                        tmp1 = (long)player.No,
                        result = (byte)(stamina ? 1 : 0),
                        energy = (short)player.Energy,
                        stamina = (short)player.Stamina,
                        next_energy_update_second = (short)nextEnergy,
                        next_stamina_update_second = (short)nextStamina,
                    });
                    return;
                }
                if (stamina)
                    player.Stamina -= cost;
                else
                    player.Energy -= cost;
            }
            player.Decks.TryGetValue(player.DeckNo, out ulong[] deck);
            var heroes = Battle.DeckHeroes(data, player, deck ?? new ulong[5]);
            Battle started = StartModeBattle(req.planet, mission, mode, heroes, waves);
            if (mode == "Wanted")
                started.Ended += WantedResult;
            Log("   planet " + req.planet + " mission " + mission + " (" + mode + "), " + waves.Count + " sectors, cost " + cost
                + (stamina ? " stamina -> " + player.Stamina : " energy -> " + player.Energy));
            SendEnergyStamina(player);
            if (stamina)
                EarnStaminaGuildPoints(player, cost);
            Send(ack);
        }

        [On(PacketType.Packet_ActiveBattleReq)]
        void ActiveBattle()
        {
            if (Battle == null)
            {
                Log("   (no battle)");
                return;
            }
            Battle.Activate();
        }

        [On(PacketType.Packet_BattleAttackActionEndReq)]
        void BattleAttackActionEnd()
        {
            Battle?.ActionEnd();
        }

        [On(PacketType.Packet_FinishBattleReq)]
        void FinishBattle(FinishBattleReq req)
        {
            Battle battle = Battle;
            if (battle == null)
            {
                Send(new FinishBattleAck { result = 1 });
                return;
            }
            battle.Finish();
            Battle = null;
            Log("   finish: " + (battle.Won ? "won" : req.bGiveup ? "given up" : "lost"));
            DarkDungeonLeft(battle); // DarkDungeon.cs
            if (!battle.OwnFinish)
                Send(new FinishBattleAck { result = 0 });
            if (battle.Won)
                TutorialMissionWon(battle); // Tutorial.cs
        }

        [On(PacketType.Packet_BattleTimeScaleReq)]
        void BattleTimeScale(BattleTimeScaleReq req)
        {
            // The server's waits follow the client's speed (Stop holds the battle, Init/Speed1 normal).
            float[] scales = { 0f, 1f, 1f, 2f, 4f, 8f, 0.1f, 2f };
            if (Battle != null && req.scale_type < scales.Length)
                Battle.TimeScale = scales[req.scale_type];
            Log("   speed " + (fcE_BATTLE_SPEED_TYPE)req.scale_type);
            Send(new BattleTimeScaleAck { speed_type = req.scale_type });
        }

        [On(PacketType.Packet_AutoBattleReq)]
        void AutoBattle(AutoBattleReq req)
        {
            if (Battle != null)
                Battle.Auto = req.auto_battle != 0;
            Log("   auto battle " + (req.auto_battle != 0 ? "on" : "off"));
        }

        [On(PacketType.Packet_BattleUsePlayerSkillReq)]
        void BattleUsePlayerSkill(BattleUsePlayerSkillReq req)
        {
            // The skill of the hero of that button (slot + 5 * its skill number), used on its next turn; refused (Nak) when it has none.
            Battle battle = Battle;
            Fighter hero = battle != null ? battle.Heroes[req.use_index % 5] : null;
            int skill = hero != null && req.use_index / 5 < hero.Skills.Count ? hero.Skills[req.use_index / 5] : 0;
            if (skill == 0 || !hero.Live)
            {
                Send(new BattleUsePlayerSkillAck { ack_type = 0, use_index = req.use_index, skill_key = 1 });
                return;
            }
            battle.UsePlayerSkill(req.use_index);
            Log("   skill " + skill + " of slot " + req.use_index % 5 + " on its next turn");
            Send(new BattleUsePlayerSkillAck { ack_type = 1, use_index = req.use_index, skill_key = skill }); // SkillWait
        }

        [On(PacketType.Packet_BattleCancelPlayerSkillReq)]
        void BattleCancelPlayerSkill(BattleCancelPlayerSkillReq req)
        {
            Battle?.CancelPlayerSkill(req.cancel_index);
            Log("   skill of slot " + req.cancel_index + " cancelled");
        }

        [On(PacketType.Packet_RequestRevivalHeroesInBattleReq)]
        void RequestRevivalHeroesInBattle(RequestRevivalHeroesInBattleReq req)
        {
            // The heroes of a lost battle stand up again for what the result screen showed: in a
            // dungeon the energy it sends and OtherData DungeonRevivalGold a floor, in the dark
            // dungeon the carats of DarkDungeonRetryCarat1-3; short of any, no revival.
            Battle battle = Battle;
            Player player = _account != null ? _account.Player : null;
            if (battle == null || player == null || !battle.Over)
                return;
            StartData data = _server.Accounts.Start;
            int gold = battle.Mode == "Dungeon" ? data.Setting("DungeonRevivalGold") * battle.Mission : 0;
            int carats = battle.Mode == "DarkDungeon" ? data.Setting("DarkDungeonRetryCarat" + (Math.Min(battle.RevivalCount, 2) + 1)) : 0;
            _server.Accounts.Refill(player, DateTime.UtcNow, out int nextEnergy, out int nextStamina);
            lock (player)
            {
                bool enough = player.Energy >= req.consume && player.Gold >= gold && player.CaratPurchase + player.CaratReward >= carats;
                Log("   revival: energy " + player.Energy + "/" + req.consume + ", gold " + player.Gold + "/" + gold + ", carats "
                    + (player.CaratPurchase + player.CaratReward) + "/" + carats + (enough ? "" : " -> not enough"));
                if (!enough)
                {
                    if (player.Energy < req.consume)
                        Send(new NotEnoughEnergyStaminaAck { tmp1 = (long)player.No, result = 0, energy = (short)player.Energy, stamina = (short)player.Stamina,
                            next_energy_update_second = (short)nextEnergy, next_stamina_update_second = (short)nextStamina });
                    return;
                }
                player.Energy -= req.consume;
                player.Gold -= gold;
                int fromReward = Math.Min(player.CaratReward, carats);
                player.CaratReward -= fromReward;
                player.CaratPurchase -= carats - fromReward;
            }
            Send(new ResponseRevivalHeroesInBattleAck { tmp1 = player.No, result_carat_paid = player.CaratPurchase, result_carat_reward = player.CaratReward,
                mission_mode_type = (byte)(Enum.TryParse(battle.Mode, out fcE_MISSION_MODE_TYPE mode) ? mode : 0),
                dark_dungeon_retry_cnt = (byte)(battle.RevivalCount + 1), dark_dungeon_hero_vitality = Enumerable.Repeat((byte)100, 5).ToArray() }); // this retry counted; the heroes stand with full HP
            if (gold > 0)
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            SendEnergyStamina(player);
            battle.Revive();
            if (battle.Mode == "DarkDungeon")
                SendDarkDungeonBattleInfo(battle); // DarkDungeon.cs: the retry's time
        }

        /// <summary>The stage step of each normal planet played (SetPlayerStageInfoAck, planet_no its continent);
        /// first_clear is false only for <paramref name="clearedAgain"/>, a planet cleared whole again after a reset
        /// (the client then shows its repeat-clear reward, the carats RecordClear pays).</summary>
        public void SendStageSteps(Player player, int clearedAgain = 0)
        {
            StartData data = _server.Accounts.Start;
            foreach (var step in player.StageSteps.ToList())
            {
                var planet = data.Row("Planet", step.Key);
                Send(new SetPlayerStageInfoAck
                {
                    account_no = player.No,
                    mission_grade = (short)(int)planet["MissionGrade"],
                    planet_no = (short)(int)planet["ContinentIndex"],
                    stage_no = (short)step.Value,
                    first_clear = step.Key != clearedAgain,
                });
            }
        }

        /// <summary>The normal planet the player plays now: the one after the last cleared (the first: continent 1 of grade 0).</summary>
        int CurrentPlanet(Player player)
        {
            StartData data = _server.Accounts.Start;
            if (player.ClearPlanetKey != 0)
                return (int)data.Row("Planet", player.ClearPlanetKey)["NextPlanetKey"];
            var row = data.Rows("Planet").FirstOrDefault(r => (string)r["MissionType"] == "Normal" && (int)r["ContinentIndex"] == 1 && (int)r["MissionGrade"] == 0);
            return row != null ? (int)row["Key"] : 0;
        }

        /// <summary>
        /// A time attack run (its time up): the bests of the battle record (score, level, kills), the
        /// run's score added to the player's time-attack points, and a time-attack buff offered as
        /// the run's reward (RewardAck EventBuff: an EventBuff row of no guild level nor dark
        /// dungeon), which TimeAttackRewardSelectReq then takes or declines.
        /// </summary>
        public Tuple<fcE_REWARD_TYPE, int> RecordTimeAttack(Battle battle, Random random)
        {
            Player player = battle.Player;
            var buffs = _server.Accounts.Start.Rows("EventBuff").Where(r => (int)r["GuildLevel"] == 0 && !((string)r["BuffType"]).StartsWith("DarkDungeon")).ToList();
            int buff = buffs.Count > 0 ? (int)buffs[random.Next(buffs.Count)]["Key"] : 0;
            lock (player)
            {
                player.TimeAttackScore = Math.Max(player.TimeAttackScore, (uint)battle.Score);
                player.TimeAttackStage = Math.Max(player.TimeAttackStage, (uint)battle.ClearLevel);
                player.TimeAttackKills = Math.Max(player.TimeAttackKills, (uint)battle.Kills);
                player.TimeAttackPoint += battle.Score;
                player.TimeAttackBuffOffer = buff;
            }
            Log("   time attack: level " + battle.ClearLevel + ", score " + battle.Score + ", kills " + battle.Kills + " -> points " + player.TimeAttackPoint + ", buff " + buff);
            Progress(player, "EnterTimeAttack", 1);
            return buff != 0 ? Tuple.Create(fcE_REWARD_TYPE.EventBuff, buff) : null;
        }

        /// <summary>The seconds the player's time-attack buff has left (0 when none is in force).</summary>
        public static long TimeAttackBuffSeconds(Player player)
        {
            return Math.Max(0, (long)(player.TimeAttackBuffUntil - DateTime.UtcNow).TotalSeconds);
        }

        /// <summary>The Param1 of the player's time-attack buff while it lasts, when its BuffType is the one asked (AllGoldDrop 20: gold +20%), else 0.</summary>
        public int TimeAttackBuffValue(Player player, string buffType)
        {
            int key;
            lock (player)
                key = player.TimeAttackBuffUntil > DateTime.UtcNow ? player.TimeAttackBuffKey : 0;
            var row = key != 0 ? _server.Accounts.Start.Row("EventBuff", key) : null;
            return row != null && (string)row["BuffType"] == buffType ? (int)row["Param1"] : 0;
        }

        /// <summary>
        /// A won battle moves the record on (as the emulator's _SetBattleGameClear): a normal mission
        /// through ClearMission, a dungeon's or the dark dungeon's next floor; the record is pushed so the next mission
        /// opens. A planet's tenth mission pays the planet's clear reward as the mission select's
        /// reward message shows it (fcUIC_StageRewardMessage): the Planet row's PresentType /
        /// PresentValue the first time, PresentValue carats when cleared again after a reset.
        /// Achievements and the day's quest count the battle: the monsters fought (KillMonster), a
        /// Boss stage (KillBoss), a cleared planet (ClearPlanet), a dungeon floor (EnterDungeon, ClearDungeon).
        /// </summary>
        public void RecordClear(Battle battle)
        {
            Player player = battle.Player;
            bool first = true, planetCleared = false;
            AddWantedAck wanted = null;
            string present = null;
            int presentValue = 0;
            lock (player)
            {
                player.Clears.TryGetValue(battle.PlanetKey * 100 + battle.Mission, out int count);
                player.Clears[battle.PlanetKey * 100 + battle.Mission] = count + 1;
                if (battle.Mode == "Normal")
                {
                    wanted = MakeWanted(player, battle);
                    planetCleared = ClearMission(player, battle.PlanetKey, battle.Mission);
                    if (planetCleared)
                    {
                        first = player.PlanetsPaid.Add(battle.PlanetKey);
                        present = first ? (string)battle.Planet["PresentType"] : "Carat";
                        presentValue = (int)battle.Planet["PresentValue"];
                        Pay(player, present, presentValue); // Lobby.cs
                    }
                }
                else if (battle.Mode == "Dungeon")
                {
                    player.ClearDungeon = (ushort)Math.Max(player.ClearDungeon, battle.Mission);
                    if (!player.FirstClears.ContainsKey(battle.PlanetKey * 1000 + battle.Mission))
                        player.FirstClears[battle.PlanetKey * 1000 + battle.Mission] = player.Name;
                }
                else if (battle.Mode == "Event")
                    CountEventDungeonClear(player, battle.PlanetKey); // Lobby.cs
                else if (battle.Mode == "DarkDungeon")
                    player.ClearDarkDungeon++;
            }
            _server.AddClear(ClearKey(battle), player.Name, battle.Heroes);
            lock (player)
            {
                SendStageSteps(player, first ? 0 : battle.PlanetKey);
                SendBattleRecord(player);
            }
            if (wanted != null)
            {
                Log("   wanted boss " + wanted.enemy + " on continent " + wanted.planet + " (grade " + wanted.grade + ") mission " + wanted.stage + ", " + wanted.hp + " hp");
                Send(wanted);
            }
            if (present != null)
            {
                Log("   planet " + battle.PlanetKey + " cleared: " + present + " +" + presentValue);
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                SendEnergyStamina(player);
            }
            if (battle.Mode != "PVP")
                Progress(player, "KillMonster", battle.Waves.SelectMany(w => w).Count(f => f != null && !f.Live));
            if (battle.Mission >= 1 && battle.Mission <= MissionsPerPlanet && battle.Planet != null && (string)battle.Planet["Stage_" + battle.Mission] == "Boss")
                Progress(player, "KillBoss", 1);
            if (planetCleared)
                Progress(player, "ClearPlanet", 1);
            if (battle.Mode == "Dungeon")
            {
                Progress(player, "EnterDungeon", 1);
                Progress(player, "ClearDungeon", 1);
            }
        }

        /// <summary>
        /// A normal mission cleared (a won battle, or @clear for each mission left): the planet's
        /// stage step (SetPlayerStageInfoAck) moves on; on the planet played now (the one after the
        /// last cleared whole) the record's mission too, and after its MissionsPerPlanet-th (the
        /// game's MISSION_STAGE_COUNT) that planet counts cleared whole (GetPlayerBattleRecordAck:
        /// the planet with mission 0, which the battle's stage-clear display reads as the planet
        /// done; after the last planet no planet is played on).
        /// True when this clear finished the planet's missions.
        /// </summary>
        bool ClearMission(Player player, int planetKey, int mission)
        {
            StartData data = _server.Accounts.Start;
            player.StageSteps.TryGetValue(planetKey, out int step);
            player.StageSteps[planetKey] = Math.Max(step, mission);
            if (CurrentPlanet(player) == planetKey && player.ClearStage + 1 == mission)
            {
                player.ClearStage++;
                if (player.ClearStage >= MissionsPerPlanet)
                {
                    player.ClearPlanetKey = (ushort)planetKey;
                    player.ClearStage = 0;
                }
            }
            return step < MissionsPerPlanet && mission >= MissionsPerPlanet;
        }

        /// <summary>The running game events' value of a reward type (ADD_GOLD_DROP_RATE 50: gold +50%), 0 when none runs.</summary>
        public int EventValue(fcE_GAME_EVENT_REWARD_TYPE type)
        {
            ServerEvents events = _server.Events;
            lock (events)
            {
                events.Expire();
                return events.Games.SelectMany(g => g.event_sets.Take(g.event_set_count)).SelectMany(set => set.rewards.Take(set.reward_count))
                    .Where(term => term != null && term.type == (byte)type).Sum(term => term.value);
            }
        }

        /// <summary>The history key of a mission: a dungeon's floor, a normal mission by grade, continent and mission.</summary>
        static string ClearKey(Battle battle)
        {
            if (battle.Mode == "Dungeon")
                return "dungeon " + battle.Mission;
            return "normal " + (int)battle.Planet["MissionGrade"] + " " + (int)battle.Planet["ContinentIndex"] + " " + battle.Mission;
        }

        [On(PacketType.Packet_DungeonFirstClearNameReq)]
        void DungeonFirstClearName(DungeonFirstClearNameReq req)
        {
            var first = _server.Clears("dungeon " + req.floor).FirstOrDefault();
            Log("   floor " + req.floor + " first cleared by " + (first != null ? first.Name : "nobody"));
            Send(new DungeonFirstClearNameAck { account_no = PlayerNo(), floor = req.floor, nick_name = Wire.Chars(first != null ? first.Name : string.Empty, 13) });
        }

        [On(PacketType.Packet_DungeonClearHistoryReq)]
        void DungeonClearHistory(DungeonClearHistoryReq req)
        {
            var ack = new DungeonClearHistoryAck { account_no = PlayerNo(), floor = req.floor };
            var last = _server.Clears("dungeon " + req.floor).AsEnumerable().Reverse().Take(3).ToList();
            for (int i = 0; i < last.Count; i++)
            {
                ack.dungeon_clear_history_info[i] = new DungeonClearHistoryInfo { nick_name = Wire.Chars(last[i].Name, 13) };
                last[i].Heroes.CopyTo(ack.dungeon_clear_history_info[i].mini_hero_info, 0);
            }
            Log("   floor " + req.floor + ": " + last.Count + " clears");
            Send(ack);
        }

        [On(PacketType.Packet_NormalClearHistoryReq)]
        void NormalClearHistory(NormalClearHistoryReq req)
        {
            var ack = new NormalClearHistoryAck { account_no = PlayerNo(), grade = req.grade, planet = req.planet, mission = req.mission };
            var last = _server.Clears("normal " + req.grade + " " + req.planet + " " + req.mission).AsEnumerable().Reverse().Take(3).ToList();
            for (int i = 0; i < last.Count; i++)
            {
                ack.normal_clear_history_info[i] = new NormalClearHistoryInfo { _name = Wire.Chars(last[i].Name, 13) };
                last[i].Heroes.CopyTo(ack.normal_clear_history_info[i]._mini_hero_info, 0);
            }
            Log("   grade " + req.grade + " continent " + req.planet + " mission " + req.mission + ": " + last.Count + " clears");
            Send(ack);
        }

        [On(PacketType.Packet_ReSetPlayerStageInfoReq)]
        void ReSetPlayerStageInfo(ReSetPlayerStageInfoReq req)
        {
            // A planet whose missions are all cleared starts again from its first mission; any other stays as it is.
            Player player = _account != null ? _account.Player : null;
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            var planet = data.Rows("Planet").FirstOrDefault(r => (string)r["MissionType"] == "Normal" && (int)r["MissionGrade"] == req.mission_grade && (int)r["ContinentIndex"] == req.planet_no);
            int step = 0;
            lock (player)
            {
                if (planet != null)
                {
                    int key = (int)planet["Key"];
                    player.StageSteps.TryGetValue(key, out step);
                    if (step >= MissionsPerPlanet)
                        player.StageSteps[key] = step = 0;
                }
            }
            Log("   grade " + req.mission_grade + " continent " + req.planet_no + " -> stage " + step);
            Send(new ReSetPlayerStageInfoAck { account_no = player.No, mission_grade = req.mission_grade, planet_no = req.planet_no, stage_no = (short)step });
        }

        [On(PacketType.Packet_RefreshMessageReq)]
        void RefreshMessage()
        {
            // The mission select's home button asks for news: the presents in the gift box and the
            // guest-book lines the server keeps (Mail.cs), and the join requests to the player's guild (Guild.cs).
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            Guild guild = player.GuildNo != 0 ? _server.Accounts.Guild(player.GuildNo) : null;
            var ack = new RefreshMessageAck { tmp1 = player.No };
            lock (player)
            {
                ack.new_present = (byte)Math.Min(255, player.Presents.Count);
                ack.new_message = (byte)Math.Min(255, player.GuestBook.Count);
            }
            if (guild != null)
                lock (guild)
                    ack.new_requests_to_join_guild = (byte)Math.Min(255, guild.Requests.Count);
            Log("   news: " + ack.new_present + " presents, " + ack.new_message + " messages, " + ack.new_requests_to_join_guild + " guild requests");
            Send(ack);
        }

        [On(PacketType.Packet_TimeAttackRewardSelectReq)]
        void TimeAttackRewardSelect(TimeAttackRewardSelectReq req)
        {
            // The time-attack buff a run offered (RecordTimeAttack) is taken (is_use 1) for OtherData
            // TimeAttackBuffTime seconds, or the one in force is kept; the answer carries the buff,
            // its seconds left and the player's time-attack points.
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            lock (player)
            {
                if (req.is_use != 0 && player.TimeAttackBuffOffer != 0)
                {
                    player.TimeAttackBuffKey = player.TimeAttackBuffOffer;
                    player.TimeAttackBuffUntil = DateTime.UtcNow.AddSeconds(_server.Accounts.Start.Setting("TimeAttackBuffTime", 3600));
                }
                player.TimeAttackBuffOffer = 0;
                if (player.TimeAttackBuffUntil <= DateTime.UtcNow)
                    player.TimeAttackBuffKey = 0;
            }
            long left = TimeAttackBuffSeconds(player);
            Log("   time-attack buff " + (req.is_use != 0 ? "taken" : "kept") + ": " + player.TimeAttackBuffKey + " for " + left + " s, points " + player.TimeAttackPoint);
            Send(new TimeAttackRewardSelectAck { tmp1 = player.No, buff_key = (ushort)player.TimeAttackBuffKey, buff_time = left, point = player.TimeAttackPoint });
        }

        // ---- the wanted boss ----
        //
        // A won mission of a planet cleared before (its ten missions), whose Planet WantedGroupKey
        // names Reward rows of RewardType Wanted (RewardKey the monster, Param1 its level, Param2 the
        // hero it pays), brings a wanted boss when the player has none: drawn by Rate, at the row's
        // GroupRate percent, for OtherData WantedContinueTime seconds (AddWantedAck, before the
        // result, which shows it as the game does for the mission just won). The Wanted map of the
        // grade is fought with the continent as its mission; a win pays the hero (CompleteWantedAck),
        // a loss keeps the boss's hit points (AddHpWantedAck); CancelWantedReq gives it up.

        bool WantedLive(Player player)
        {
            return player.WantedContinent != 0 && player.WantedUntil > DateTime.UtcNow;
        }

        AddWantedAck MakeWanted(Player player, Battle battle)
        {
            StartData data = _server.Accounts.Start;
            player.StageSteps.TryGetValue(battle.PlanetKey, out int step);
            var rows = data.Rows("Reward").Where(r => (int)r["GroupKey"] == (int)battle.Planet["WantedGroupKey"] && (string)r["RewardType"] == "Wanted").ToList();
            if (rows.Count == 0 || WantedLive(player) || (step < MissionsPerPlanet && !player.PlanetsPaid.Contains(battle.PlanetKey))
                || Random.Shared.Next(100) >= (int)rows[0]["GroupRate"])
                return null;
            int roll = Random.Shared.Next(Math.Max(1, rows.Sum(r => (int)r["Rate"])));
            var row = rows.FirstOrDefault(r => (roll -= (int)r["Rate"]) < 0) ?? rows[0];
            Fighter boss = Battle.Fighter(data, (int)row["RewardKey"], (int)row["Param1"], 2, 1);
            if (boss == null)
                return null;
            player.WantedContinent = (int)battle.Planet["ContinentIndex"];
            player.WantedGrade = (int)battle.Planet["MissionGrade"];
            player.WantedMission = battle.Mission;
            player.WantedBoss = (int)row["Key"];
            player.WantedHp = boss.MaxHp;
            player.WantedUntil = DateTime.UtcNow.AddSeconds(data.Setting("WantedContinueTime", 3600));
            return new AddWantedAck { tmp1 = (long)player.No, planet = (ushort)player.WantedContinent, stage = (ushort)player.WantedMission, enemy = (ushort)boss.Key,
                grade = (byte)player.WantedGrade, hp = (uint)boss.Hp, expire_time_sec = (uint)data.Setting("WantedContinueTime", 3600) };
        }

        /// <summary>The wanted boss of a continent as the one enemy team (its hit points as left), none when it is not the player's.</summary>
        List<Fighter[]> WantedWaves(Player player, int continent)
        {
            var waves = new List<Fighter[]>();
            var row = _server.Accounts.Start.Row("Reward", player.WantedBoss);
            if (!WantedLive(player) || player.WantedContinent != continent || row == null)
                return waves;
            var team = new Fighter[5];
            team[2] = Battle.Fighter(_server.Accounts.Start, (int)row["RewardKey"], (int)row["Param1"], 2, 1);
            team[2].Hp = Math.Min(team[2].MaxHp, player.WantedHp);
            waves.Add(team);
            return waves;
        }

        void WantedResult(Battle battle)
        {
            Player player = battle.Player;
            int hero = 0;
            lock (player)
            {
                if (player.WantedContinent != battle.Mission)
                    return;
                if (battle.Won)
                {
                    var row = _server.Accounts.Start.Row("Reward", player.WantedBoss);
                    hero = row != null ? (int)row["Param2"] : 0;
                    player.WantedContinent = 0;
                }
                else
                    player.WantedHp = battle.Waves[0][2] != null ? battle.Waves[0][2].Hp : player.WantedHp;
            }
            Log("   wanted boss of continent " + battle.Mission + (battle.Won ? " beaten, hero " + hero : ": " + player.WantedHp + " hp left"));
            if (battle.Won)
            {
                Send(new CompleteWantedAck { tmp1 = (long)player.No, planet = (ushort)battle.Mission, grade = (byte)player.WantedGrade });
                GiveHero(player, hero, AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_MISSION);
            }
            else
                Send(new AddHpWantedAck { tmp1 = (long)player.No, planet = (ushort)battle.Mission, grade = (byte)player.WantedGrade, result_hp = (uint)player.WantedHp });
        }

        [On(PacketType.Packet_CancelWantedReq)]
        void CancelWanted(CancelWantedReq req)
        {
            // The player gives its wanted boss up (the enter message's cancel); another may come.
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            lock (player)
            {
                if (player.WantedContinent == req.planet && player.WantedGrade == req.grade)
                    player.WantedContinent = 0;
            }
            Log("   wanted of continent " + req.planet + " (grade " + req.grade + ") cancelled");
            Send(new CancelWantedAck { tmp1 = (long)player.No, planet = req.planet, grade = req.grade });
        }

        /// <summary>One reward of a Reward group (GroupKey), drawn by Rate: its type and value (gold/carat amount or the item/hero key).</summary>
        public static Tuple<fcE_REWARD_TYPE, int> RewardOf(StartData data, int groupKey, Random random)
        {
            var rows = data.Rows("Reward").Where(r => (int)r["GroupKey"] == groupKey).ToList();
            if (rows.Count == 0)
                return null;
            int roll = random.Next(Math.Max(1, rows.Sum(r => (int)r["Rate"])));
            foreach (var row in rows)
            {
                roll -= (int)row["Rate"];
                if (roll < 0)
                {
                    Enum.TryParse((string)row["RewardType"], out fcE_REWARD_TYPE type);
                    return Tuple.Create(type, (int)row["RewardKey"]);
                }
            }
            return null;
        }

        /// <summary>Gives a reward and pushes it: gold and carats in the information bar, an item as AddItemAck.</summary>
        public void GiveReward(Player player, fcE_REWARD_TYPE type, int value)
        {
            switch (type)
            {
                case fcE_REWARD_TYPE.Gold:
                    lock (player) player.Gold += value;
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    break;
                case fcE_REWARD_TYPE.Carat:
                    lock (player) player.CaratReward += value;
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    break;
                case fcE_REWARD_TYPE.Item:
                    Item item;
                    lock (player)
                    {
                        item = new Item { Id = player.NextUid++, Key = (short)value };
                        player.Items.Add(item);
                    }
                    Send(new AddItemAck { tmp1 = player.No, id = item.Id, key = (uint)item.Key });
                    break;
            }
        }

        /// <summary>The player's exp of a battle (fcFormula.AddPlayerExp): by mode, continent and mission; halved for a loss.</summary>
        public static int PlayerExp(string mode, Dictionary<string, object> planet, int mission, bool win)
        {
            int exp;
            switch (mode)
            {
                case "Normal":
                    exp = planet != null && (int)planet["SpaceIndex"] > 0 ? 80 : 1 + ((planet != null ? (int)planet["ContinentIndex"] : 1) - 1) * 10 + (mission - 1);
                    break;
                case "Hell":
                case "Event":
                    exp = 80;
                    break;
                case "PVP":
                    exp = 6;
                    break;
                case "Dungeon":
                    exp = mission;
                    break;
                case "Raid":
                case "GuildBossRaid":
                case "DarkRaid":
                    exp = 10;
                    break;
                default:
                    return 1;
            }
            return win ? exp : exp / 2;
        }

        /// <summary>Adds exp to heroes up to the last HeroLevel row (its Exp: the exp a level needs) and pushes UpdateHeroLevelAndExpAck.</summary>
        public void AddHeroExp(Player player, IEnumerable<ulong> heroIds, int exp)
        {
            StartData data = _server.Accounts.Start;
            foreach (ulong id in heroIds.ToList())
            {
                Hero hero = player.Heroes.Find(h => h.Id == id);
                if (hero == null || data.Row("HeroLevel", hero.Level + 1) == null)
                    continue;
                int before = hero.Level;
                lock (player)
                {
                    hero.Exp += exp;
                    for (var need = data.Row("HeroLevel", hero.Level); need != null && data.Row("HeroLevel", hero.Level + 1) != null && hero.Exp >= (int)need["Exp"]; need = data.Row("HeroLevel", hero.Level))
                    {
                        hero.Exp -= (int)need["Exp"];
                        hero.Level++;
                    }
                }
                Log("   hero " + hero.Key + " exp +" + exp + " -> level " + hero.Level + ", exp " + hero.Exp);
                SendHeroLevel(player, hero);
                if (before < MasterLevel && hero.Level >= MasterLevel)
                    SendCollection(player); // mastered in a battle (Quests.cs)
            }
        }

        /// <summary>Adds exp (one level up at most, as the emulator) and pushes UpdatePlayerExpAck or UpdatePlayerLevelAck.</summary>
        public void AddPlayerExp(Player player, int exp)
        {
            StartData data = _server.Accounts.Start;
            var level = data.Row("PlayerLevel", player.Level);
            if (level == null || data.Row("PlayerLevel", player.Level + 1) == null)
                return;
            bool up;
            lock (player)
            {
                player.Exp += exp;
                up = player.Exp >= (int)level["Exp"];
                if (up)
                {
                    player.Exp -= (int)level["Exp"];
                    player.Level++;
                    data.MaxEnergy.TryGetValue(player.Level, out player.Energy);
                    data.MaxStamina.TryGetValue(player.Level, out player.Stamina);
                }
            }
            Log("   exp +" + exp + " -> level " + player.Level + ", exp " + player.Exp);
            if (up)
                Send(new UpdatePlayerLevelAck { tmp1 = player.No, level = (ushort)player.Level, exp = (uint)player.Exp, result_energy = (ushort)player.Energy, result_stamina = (ushort)player.Stamina });
            else
                Send(new UpdatePlayerExpAck { tmp1 = player.No, exp = (uint)player.Exp });
        }
    }
}
