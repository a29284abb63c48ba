/*
 * Builds the counting scene. Each of the two vehicles gets five dot objects, and each of three
 * buttons gets the children "1" to "5". The game receives these together with the number sequence
 * and the voice clips.
 */
using System.Linq;
using EduUtils.GameUtil;
using static Example.Scene;

namespace Example
{
    public static partial class Games
    {
        /// Item i is the number i + 1: voice "say n", number "number n", button child "n", n dots.
        public static void ClickCorrectNumber(Scene s)
        {
            var numbers = Enumerable.Range(1, 5).Select(n => n.ToString()).ToArray();
            var number = Seq("number", numbers.Select(n => "number " + n), y: 3);
            var vehicle = Seq("vehicle", new[] { "bus", "train" });
            // Builds one dot array per vehicle child, under that child's transform, so
            // vehicleDots[v] lines up with vehicle child v. The bus dots are named "bus dot 1" to
            // "bus dot 5".
            var dots = vehicle.children.Select(v => new MultiDimensionalGameObjectArray
                { elements = numbers.Select(n => Obj(v.name + " dot " + n, v.transform)).ToArray() }).ToArray();
            var buttons = new[] { "A", "B", "C" }.Select((b, i) => Seq("button " + b, numbers, x: 3 * i - 3, y: -3)).ToArray();
            var relisten = Button("relisten", x: 6, y: 3);
            s.Add<global::ClickCorrectNumber>(g =>
            {
                g._clips = Clips(numbers.Select(n => "say " + n));
                g.number = number;
                g.vehicle = vehicle;
                g.vehicleDots = dots;
                g.buttons = buttons;
                g.relistenButton = relisten;
            });
        }
    }
}
