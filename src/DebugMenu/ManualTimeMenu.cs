#if DEBUG_MENU

using System;

namespace DebugMenu
{
    public class ManualTimeMenu : Menu
    {
        protected override void Awake()
        {
            base.Awake();
        }

        public override void Show()
        {
            base.Show();
            // Each opening restarts from the game's clock.
            UpdateTime(TimeService.Instance.GetJstDateTime());
        }

        /// <summary>
        /// Rebuilds the six date and time rows around Now; every change handler writes the new
        /// value to DebugService.ManualTime and then redraws.
        /// </summary>
        private void UpdateTime(DateTime Now)
        {
            _items.Clear();
            void YearChange(bool plus)
            {
                // AddYears clamps the day, so Feb 29 plus one year becomes Feb 28.
                Now = Now.AddYears(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }
            void DayChange(bool plus)
            {
                Now = Now.AddDays(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }
            void MonthChange(bool plus)
            {
                // AddMonths also clamps: Jan 31 plus one month gives Feb 28 or 29.
                Now = Now.AddMonths(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }
            void HourChange(bool plus)
            {
                Now = Now.AddHours(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }
            void MinuteChange(bool plus)
            {
                Now = Now.AddMinutes(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }
            void SecondChange(bool plus)
            {
                Now = Now.AddSeconds(plus ? 1 : -1);
                DebugService.ManualTime = Now;
                UpdateTime(Now);
            }

            void OnInput(long a)
            {
                // One tick is 100 ns, so a = 1 shifts by 1000 ticks, which is 0.1 ms; this handler
                // does not redraw.
                Now = Now.AddTicks(a * 1000);
                DebugService.ManualTime = Now;
            }

            // Labels embed the value at build time, which is why each change rebuilds the rows.
            var year = new DebugChangeValueItem($"年 ☆☆{Now.Year}☆☆", YearChange);
            var month = new DebugChangeValueItem($"月 ☆☆{Now.Month}☆☆", MonthChange);
            var day = new DebugChangeValueItem($"日 ☆☆{Now.Day}☆☆", DayChange);
            var hour = new DebugChangeValueItem($"時 ☆☆{Now.Hour}☆☆", HourChange);
            var minute = new DebugChangeValueItem($"分 ☆☆{Now.Minute}☆☆", MinuteChange);
            var second = new DebugChangeValueItem($"秒 ☆☆{Now.Second}☆☆", SecondChange);

            _items.Add(year);
            _items.Add(month);
            _items.Add(day);
            _items.Add(hour);
            _items.Add(minute);
            _items.Add(second);
            list.Init(_items);
        }
    }
}
#endif
