/*
 * Collects points into combos and pays them out as score and money. Each destroyed level object
 * adds its points to a running sum, raises the multiplier by one and restarts a timer. When the
 * timer elapses with no further points, the sum times the multiplier is added to the score and to
 * IMoney, and the combo starts over. The timer fires on a thread-pool thread, so the combo state
 * is guarded by one lock shared with the methods that add and reset points.
 */
using System;
using System.Threading;
using System.Timers;

using Level;
using UnityEngine;
using Highscore;

namespace UnityEditorFassade {
    /// <summary>
    /// This SubCase Class provides a Decoupled Internal Score System 
    /// and 
    /// Provides The Score Controll Interface To Use by the Fassade
    /// </summary>
    public class ScoreSystem : IScore {
        //data members
        private int                     _CurrentScore;
        /// <summary>
        /// Points of the current combo that are not yet multiplied or added to _CurrentScore.
        /// </summary>
        private int                     _TempScore;
        private int                     _ComboMult;
        /// <summary>
        /// Position of the last destroyed object. It is written outside the lock and reported with
        /// both events.
        /// </summary>
        private UnityEngine.Vector3     _Pos;
        private System.Timers.Timer     _Timer;
        /// <summary>
        /// Taken by every change of the score, the combo and the timer, from either thread.
        /// </summary>
        private readonly object         _ComboLock = new object();
        private ShopSystem.IMoney       _Money;

        //from level obj mgr
        private readonly ILevelObjects  _LevelObjects;

        private float                   _ComboTimeIntervall;

        internal ScoreSystem(float pointsComboIntervall, ShopSystem.IMoney money, ILevelObjects levelObjects) {
            ComboTimeIntervall = pointsComboIntervall;

            _LevelObjects = levelObjects;

            // The interval is in milliseconds. The timer is created stopped and only starts when
            // points arrive.
            _Timer = new System.Timers.Timer(ComboTimeIntervall);
            _Timer.Elapsed += new System.Timers.ElapsedEventHandler(ComboTimePassed);

            _Money = money;
           
            _LevelObjects.LevelObjectDestroyed += new LevelObjects.LevelObjectDestroyedEventHandler(AddScore);
        }
	    
	    private float ComboTimeIntervall {
		    get { return _ComboTimeIntervall; }
		    set { _ComboTimeIntervall = value; }
	    }
	    
        public event ScoreComboEventHandler ScoreComboNewPointsAdded;
        public event ScoreChangedEventHandler ScoreChanged;

        public delegate void ScoreComboEventHandler(object sender, ScoreComboEventArgs e);
        public delegate void ScoreChangedEventHandler(object sender, ScoreChangedEventArgs e);

        //methods to expose
        public void AddScore(int amount){
            // Negative amounts throw. Zero passes this check but is ignored below, so it neither
            // raises the multiplier nor extends the combo's time.
            if (amount < 0) 
            {
                throw new System.ArgumentException("Amount of Points can't be a negative number");
            }

            lock (_ComboLock) {
                if (amount > 0){
                    _TempScore += amount;
                    _ComboMult += 1;

                    // Restarting on each addition keeps the combo alive as long as each new amount
                    // arrives within one interval of the previous one.
                    RestartComboTimer();

                    if (ScoreComboNewPointsAdded != null) {
                        // The event carries the unmultiplied sum and the current multiplier;
                        // nothing has been added to CurrentScore yet.
                        ScoreComboNewPointsAdded(this, new ScoreComboEventArgs(_TempScore, _ComboMult, _Pos));
                    }
                }
            }
        } 

        public int CurrentScore{
            get { return _CurrentScore; }       
        }
        
        public void AddLocalScoreEntry(HighscoreEntry scoreEntry)
        {
		    HighscoreSource.SaveScoreToLocalHighscore(scoreEntry);
        }

        public HighscoreEntry[] GetLocalScoreEntries(){
		    return HighscoreSource.GetLocalHighscoreEntries();
        }

        public void ResetScore(){
            lock (_ComboLock) {
                // Stopping the timer discards a pending combo instead of paying it out, and money
                // is left untouched.
                _Timer.Stop();
                _CurrentScore = 0;
                _TempScore = 0;
                _ComboMult = 0;

                if (ScoreChanged != null) {
                    ScoreChanged(this, new ScoreChangedEventArgs(_CurrentScore, UnityEngine.Vector3.zero));
                }
            }
        }

        private void RestartComboTimer(){
            _Timer.Stop();
            _Timer.Start();
        }

        private void ComboTimePassed(object sender, System.Timers.ElapsedEventArgs e){
           
            // The payout and the stop below hold the lock together, so a kill on the main thread
            // lands either in this payout or, with a restarted timer, in the next combo.
            lock (_ComboLock) {
                // Example: kills worth 10, 20 and 30 within the interval leave _TempScore at 60
                // and _ComboMult at 3, so 180 is added to both the score and the money.
                int comboPoints = _TempScore * _ComboMult;

                _CurrentScore += comboPoints;
                                                        
                _Money.AddMoney(comboPoints);

                _TempScore = 0;
                _ComboMult = 0;                                    

                // AutoReset is on by default, so without this stop the timer would keep firing
                // every interval until new points restart it.
                _Timer.Stop();

                if (ScoreChanged != null) {
                    ScoreChanged(this, new ScoreChangedEventArgs(_CurrentScore, _Pos));
                }
            }
        }

        private void AddScore(object sender, Level.LevelObjectDestroyedEventArgs e){
            // Stored before the points are added, so the combo event raised from AddScore reports
            // this object's position.
            _Pos = e.LastPosition;

            AddScore(e.LevelObject.PointsValue);
        }
    }

    /// <summary>
    /// Snapshot for a combo update: the running sum, the multiplier and the last destroyed object's
    /// position.
    /// </summary>
    public class ScoreComboEventArgs{
        private int _NewTempScoreValue;
        private int _Multiplier;
        private UnityEngine.Vector3 _Pos;

        internal ScoreComboEventArgs(int newTempScoreValue, int multiplier, UnityEngine.Vector3 pos){
            this.NewTempScoreValue = newTempScoreValue;
            this.Multiplier = multiplier;
            this.Position = pos;
        }

        public int NewTempScoreValue{
            get { return _NewTempScoreValue; }
            private set { _NewTempScoreValue = value; }
        }

        public int Multiplier{
            get { return _Multiplier; }
            private set { _Multiplier = value; }
        }

        public UnityEngine.Vector3 Position{
            get { return _Pos; }
            private set { _Pos = value; }
        }
    }

    /// <summary>
    /// Snapshot for a score change: the new total and a position, which is Vector3.zero after a
    /// reset.
    /// </summary>
    public class ScoreChangedEventArgs{
        private int _NewScoreValue;
        private UnityEngine.Vector3 _Pos;

        internal ScoreChangedEventArgs(int newScoreValue, UnityEngine.Vector3 pos){
            this.NewScoreValue = newScoreValue;
            this.Position = pos;
        }

        public int NewScoreValue{
            get { return _NewScoreValue; }
            private set { _NewScoreValue = value; }
        }

        public UnityEngine.Vector3 Position{
            get { return _Pos; }
            private set { _Pos = value; }
        }
    }
}
