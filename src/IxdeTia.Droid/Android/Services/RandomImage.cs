/*
 * Picks one of the four avatar drawables at random using a Random shared by all calls.
 */
using Android.Content;
using Android.Graphics.Drawables;
using System;

namespace IxdeTia.Droid.Services
{
    public class RandomImage
    {
        static Random Rand;

        static RandomImage()
        {
            RandomImage.Rand = new Random();
        }

        public static Drawable GetRandomCircleIcon(Context context)
        {
            // Next(1, 8) returns 1 to 7 and integer division halves it, so a roll of 5 gives 2 and
            // images[1]; a roll of 1 gives 0, which the next line raises to 1.
            int nr = RandomImage.Rand.Next(1, 8) / 2;
            if (nr < 1) nr = 1;
            if (nr > 4) nr = 4;
            
            int[] images = new int[]{
                Resource.Drawable.appbeuteltjes_avatar_groen,
                Resource.Drawable.appbeuteltjes_avatar_paars,
                Resource.Drawable.appbeuteltjes_avatar_blauw,
                Resource.Drawable.appbeuteltjes_avatar_oranje
            };

            return context.Resources.GetDrawable(images[nr - 1]);
        }
    }
}
