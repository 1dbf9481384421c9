/*
 * Maps a string key to an Animation built from a hard-coded list of named frames, each paired with
 * an integer. getAnimation switches on the key and appends one or more Frame objects to a fresh
 * list. It then wraps that list in an Animation whose other constructor arguments are the same
 * constants for every key. Keys fall into bullet, numeric world-object, player, enemy and boss
 * groups, plus a few numeric keys after the enemy block. A key with no case of its own, including
 * null or differently cased text, falls through to addFrame, which appends one frame named after
 * the key with the value 1000. The class keeps no state between calls; the only outside input is
 * Global.rnd, read by the Smoke case.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement.GraphicsProcessing
{
    /// <summary>
    /// Has no fields and only static members, so it works as a lookup table. Callers reach it
    /// through the class name rather than through an instance.
    /// </summary>
    public class AnimationFactory
    {
        /// <summary>
        /// Creating an instance sets up nothing, because getAnimation and addFrame read no instance
        /// data.
        /// </summary>
        public AnimationFactory() { }

        /// <summary>
        /// Builds a new Animation on every call and caches nothing, so two calls with the same key
        /// give two separate Animation objects around two separate frame lists. The key only
        /// chooses the frame sequence; everything else passed to Animation is identical across
        /// keys. Unknown keys never throw here. They become a one-frame animation through addFrame,
        /// so a misspelled key shows up as a frame whose name is the misspelled text, not as an
        /// error.
        /// </summary>
        public static Animation getAnimation(String name)
        {
            // A new list on each call, handed to the Animation at the end. Every case below and
            // the default branch append at least one frame, so the list is never empty when it is
            // passed on.
            List<Frame> frames = new List<Frame>();

            // Matching is exact and case-sensitive, as with any C# string switch: "walk" or "Walk
            // " misses the Walk case and lands in default. A null key also reaches default instead
            // of throwing. C# rejects two case labels with the same text at compile time, so a new
            // key must not reuse an existing label.
            switch (name)
            {
                ///////START BULLETS/////////
                case "Bullet":
                    // Bullet1 and Bullet2 carry 500 each, while Bullet3 carries 1000000000, two
                    // million times larger. Of the three values, nearly the whole total sits on
                    // the last frame. JumpUp, FallDown and their Carry variants use the same
                    // shape: small values first, then a very large value on the final frame.
                    frames.Add(new Frame("Bullet1", 500));
                    frames.Add(new Frame("Bullet2", 500));
                    frames.Add(new Frame("Bullet3", 1000000000));
                    break;
                ///////END BULLETS/////////
                 
                ///////START WORLD OBJECTS/////////
                case "0":
                    // Most numeric keys from here on map to one frame that uses the key as its
                    // name and 1000 as its value. That is exactly what default builds through
                    // addFrame, so deleting such a case leaves the result unchanged. Changing its
                    // name or its value makes it differ from the fallback.
                    frames.Add(new Frame("0", 1000));
                    break;
                case "1":
                    frames.Add(new Frame("1", 1000));
                    break;
                case "2":
                    frames.Add(new Frame("2", 1000));
                    break;
                case "3":
                    frames.Add(new Frame("3", 1000));
                    break;
                case "4":
                    // Key "4" does not name its frames after itself. It plays four frames named
                    // 352, 354, 356 and 358, 1000 each, 4000 per pass through the list. Renaming
                    // the key leaves these frame names as they are.
                    frames.Add(new Frame("352", 1000));
                    frames.Add(new Frame("354", 1000));
                    frames.Add(new Frame("356", 1000));
                    frames.Add(new Frame("358", 1000));
                    break;
                case "5":
                    frames.Add(new Frame("5", 1000));
                    break;
                case "6":
                    frames.Add(new Frame("6", 1000));
                    break;
                case "7":
                    frames.Add(new Frame("7", 1000));
                    break;
                case "8":
                    // Key "8" swaps in one frame named 360 instead of "8". Unlike its single-frame
                    // neighbours, it gives a different result from the default branch.
                    frames.Add(new Frame("360", 1000));
                    break;
                case "9":
                    // Two frames with unequal values: 362 gets 200 and 341 gets 750, 950 in total
                    // for one pass.
                    frames.Add(new Frame("362", 200));
                    frames.Add(new Frame("341", 750));
                    break;
                case "10":
                    frames.Add(new Frame("10", 1000));
                    break;
                case "11":
                    frames.Add(new Frame("11", 1000));
                    break;
                case "12":
                    frames.Add(new Frame("12", 1000));
                    break;
                case "13":
                    frames.Add(new Frame("13", 1000));
                    break;
                case "14":
                    frames.Add(new Frame("14", 1000));
                    break;
                case "15":
                    frames.Add(new Frame("15", 1000));
                    break;
                case "16":
                    frames.Add(new Frame("16", 1000));
                    break;
                case "17":
                    frames.Add(new Frame("17", 1000));
                    break;
                case "18":
                    frames.Add(new Frame("18", 1000));
                    break;
                case "19":
                    frames.Add(new Frame("19", 1000));
                    break;
                case "20":
                    frames.Add(new Frame("20", 1000));
                    break;
                case "21":
                    frames.Add(new Frame("21", 1000));
                    break;
                case "22":
                    frames.Add(new Frame("22", 1000));
                    break;
                case "23":
                    frames.Add(new Frame("23", 1000));
                    break;
                case "24":
                    frames.Add(new Frame("24", 1000));
                    break;
                case "25":
                    frames.Add(new Frame("25", 1000));
                    break;
                case "26":
                    frames.Add(new Frame("26", 1000));
                    break;
                case "27":
                    frames.Add(new Frame("27", 1000));
                    break;
                case "28":
                    frames.Add(new Frame("28", 1000));
                    break;
                case "29":
                    frames.Add(new Frame("29", 1000));
                    break;
                case "30":
                    frames.Add(new Frame("30", 1000));
                    break;
                case "31":
                    frames.Add(new Frame("31", 1000));
                    break;
                case "32":
                    frames.Add(new Frame("32", 1000));
                    break;
                case "33":
                    frames.Add(new Frame("33", 1000));
                    break;
                case "34":
                    frames.Add(new Frame("34", 1000));
                    break;
                case "35":
                    frames.Add(new Frame("35", 1000));
                    break;
                case "36":
                    frames.Add(new Frame("36", 1000));
                    break;
                case "37":
                    frames.Add(new Frame("37", 1000));
                    break;
                case "38":
                    frames.Add(new Frame("38", 1000));
                    break;
                case "39":
                    frames.Add(new Frame("39", 1000));
                    break;
                case "40":
                    frames.Add(new Frame("40", 1000));
                    break;
                case "41":
                    frames.Add(new Frame("41", 1000));
                    break;
                case "42":
                    frames.Add(new Frame("42", 1000));
                    break;
                case "43":
                    frames.Add(new Frame("43", 1000));
                    break;
                case "44":
                    frames.Add(new Frame("44", 1000));
                    break;
                case "45":
                    frames.Add(new Frame("45", 1000));
                    break;
                case "46":
                    frames.Add(new Frame("46", 1000));
                    break;
                case "47":
                    frames.Add(new Frame("47", 1000));
                    break;
                case "48":
                    frames.Add(new Frame("48", 1000));
                    break;
                case "49":
                    frames.Add(new Frame("49", 1000));
                    break;
                case "50":
                    frames.Add(new Frame("50", 1000));
                    break;
                case "51":
                    frames.Add(new Frame("51", 1000));
                    break;
                case "52":
                    frames.Add(new Frame("52", 1000));
                    break;
                case "53":
                    frames.Add(new Frame("53", 1000));
                    break;
                case "54":
                    frames.Add(new Frame("54", 1000));
                    break;
                case "55":
                    frames.Add(new Frame("55", 1000));
                    break;
                case "56":
                    frames.Add(new Frame("56", 1000));
                    break;
                case "57":
                    frames.Add(new Frame("57", 1000));
                    break;
                case "58":
                    frames.Add(new Frame("58", 1000));
                    break;
                case "59":
                    frames.Add(new Frame("59", 1000));
                    break;
                case "60":
                    frames.Add(new Frame("60", 1000));
                    break;
                case "61":
                    frames.Add(new Frame("61", 1000));
                    break;
                case "62":
                    frames.Add(new Frame("62", 1000));
                    break;
                case "63":
                    frames.Add(new Frame("63", 1000));
                    break;
                case "64":
                    // Key "64" expands to three frames, 64, 65 and 66, at 200 each. Keys "65" and
                    // "66" have no case of their own, so requesting them directly gives a single
                    // 1000 frame from default, not this sequence.
                    frames.Add(new Frame("64", 200));
                    frames.Add(new Frame("65", 200));
                    frames.Add(new Frame("66", 200));
                    break;

                case "67":
                    // Ten consecutive names, 67 through 76, at 200 each: 2000 per pass. Keys 68 to
                    // 76 have no cases, so each of them falls to default as a lone frame.
                    frames.Add(new Frame("67", 200));
                    frames.Add(new Frame("68", 200));
                    frames.Add(new Frame("69", 200));
                    frames.Add(new Frame("70", 200));
                    frames.Add(new Frame("71", 200));
                    frames.Add(new Frame("72", 200));
                    frames.Add(new Frame("73", 200));
                    frames.Add(new Frame("74", 200));
                    frames.Add(new Frame("75", 200));
                    frames.Add(new Frame("76", 200));
                    break;

                case "77":
                    frames.Add(new Frame("77", 1000));
                    break;
                case "78":
                    frames.Add(new Frame("78", 1000));
                    break;
                case "79":
                    frames.Add(new Frame("79", 1000));
                    break;
                case "80":
                    // Keys "80" and "81" build identical eight-frame lists, 80 through 87 at 200
                    // each, 1600 per pass. The two lists are written out separately, so editing
                    // one leaves the other unchanged. Keys 82 to 87 have no cases of their own.
                    frames.Add(new Frame("80", 200));
                    frames.Add(new Frame("81", 200));
                    frames.Add(new Frame("82", 200));
                    frames.Add(new Frame("83", 200));
                    frames.Add(new Frame("84", 200));
                    frames.Add(new Frame("85", 200));
                    frames.Add(new Frame("86", 200));
                    frames.Add(new Frame("87", 200));
                    break;
                case "81":
                    frames.Add(new Frame("80", 200));
                    frames.Add(new Frame("81", 200));
                    frames.Add(new Frame("82", 200));
                    frames.Add(new Frame("83", 200));
                    frames.Add(new Frame("84", 200));
                    frames.Add(new Frame("85", 200));
                    frames.Add(new Frame("86", 200));
                    frames.Add(new Frame("87", 200));
                    break;
                case "88":
                    frames.Add(new Frame("88", 1000));
                    break;
                case "90":
                    frames.Add(new Frame("90", 1000));
                    break;
                case "91":
                    frames.Add(new Frame("91", 1000));
                    break;
                case "92":
                    frames.Add(new Frame("92", 1000));
                    break;
                case "93":
                    frames.Add(new Frame("93", 1000));
                    break;
                case "94":
                    frames.Add(new Frame("94", 1000));
                    break;
                case "95":
                    frames.Add(new Frame("95", 1000));
                    break;
                case "96":
                    frames.Add(new Frame("96", 1000));
                    break;
                case "97":
                    frames.Add(new Frame("97", 1000));
                    break;
                case "98":
                    frames.Add(new Frame("98", 1000));
                    break;
                case "99":
                    frames.Add(new Frame("99", 1000));
                    break;
                case "100":
                    frames.Add(new Frame("100", 1000));
                    break;
                case "101":
                    frames.Add(new Frame("101", 1000));
                    break;
                case "102":
                    frames.Add(new Frame("102", 1000));
                    break;
                case "103":
                    frames.Add(new Frame("103", 1000));
                    break;
                case "104":
                    frames.Add(new Frame("104", 1000));
                    break;
                case "105":
                    frames.Add(new Frame("105", 1000));
                    break;
                case "106":
                    frames.Add(new Frame("106", 1000));
                    break;
                case "107":
                    frames.Add(new Frame("107", 1000));
                    break;
                case "108":
                    frames.Add(new Frame("108", 1000));
                    break;
                case "109":
                    frames.Add(new Frame("109", 1000));
                    break;
                case "112":
                    frames.Add(new Frame("112", 1000));
                    break;
                case "113":
                    frames.Add(new Frame("113", 1000));
                    break;
                case "114":
                    frames.Add(new Frame("114", 1000));
                    break;
                case "115":
                    frames.Add(new Frame("115", 1000));
                    break;
                case "116":
                    frames.Add(new Frame("116", 1000));
                    break;
                case "117":
                    frames.Add(new Frame("117", 1000));
                    break;
                case "118":
                    frames.Add(new Frame("118", 1000));
                    break;
                case "119":
                    frames.Add(new Frame("119", 1000));
                    break;
                case "120":
                    frames.Add(new Frame("120", 1000));
                    break;
                case "121":
                    frames.Add(new Frame("121", 1000));
                    break;
                case "122":
                    frames.Add(new Frame("122", 1000));
                    break;
                case "123":
                    frames.Add(new Frame("123", 1000));
                    break;
                case "124":
                    frames.Add(new Frame("124", 1000));
                    break;
                case "125":
                    frames.Add(new Frame("125", 1000));
                    break;
                case "126":
                    frames.Add(new Frame("126", 1000));
                    break;
                case "127":
                    frames.Add(new Frame("127", 1000));
                    break;
                case "128":
                    frames.Add(new Frame("128", 1000));
                    break;
                case "129":
                    frames.Add(new Frame("129", 1000));
                    break;
                case "130":
                    frames.Add(new Frame("130", 1000));
                    break;
                case "131":
                    frames.Add(new Frame("131", 1000));
                    break;
                case "132":
                    frames.Add(new Frame("132", 1000));
                    break;
                case "133":
                    frames.Add(new Frame("133", 1000));
                    break;
                case "134":
                    frames.Add(new Frame("134", 1000));
                    break;
                case "135":
                    frames.Add(new Frame("135", 1000));
                    break;
                case "136":
                    frames.Add(new Frame("136", 1000));
                    break;
                case "137":
                    frames.Add(new Frame("137", 1000));
                    break;
                case "138":
                    frames.Add(new Frame("138", 1000));
                    break;
                case "139":
                    frames.Add(new Frame("114", 1000));
                    break;
                case "140":
                    frames.Add(new Frame("140", 1000));
                    break;
                case "141":
                    frames.Add(new Frame("141", 1000));
                    break;
                case "142":
                    frames.Add(new Frame("142", 1000));
                    break;
                case "143":
                    frames.Add(new Frame("143", 1000));
                    break;
                case "144":
                    frames.Add(new Frame("144", 1000));
                    break;
                case "145":
                    // Keys "145", "148", "151" and "154" follow one pattern. Each pairs the key's
                    // own frame with a partner from the run 234 to 237, at 250 apiece. The partner
                    // name rises by one from case to case: 145 with 234 up to 154 with 237.
                    frames.Add(new Frame("145", 250));
                    frames.Add(new Frame("234", 250));
                    break;
                case "146":
                    frames.Add(new Frame("146", 1000));
                    break;
                case "147":
                    frames.Add(new Frame("147", 1000));
                    break;
                case "148":
                    frames.Add(new Frame("148", 250));
                    frames.Add(new Frame("235", 250));
                    break;
                case "149":
                    frames.Add(new Frame("149", 1000));
                    break;
                case "150":
                    frames.Add(new Frame("150", 1000));
                    break;
                case "151":
                    frames.Add(new Frame("151", 250));
                    frames.Add(new Frame("236", 250));
                    break;
                case "152":
                    frames.Add(new Frame("152", 1000));
                    break;
                case "153":
                    frames.Add(new Frame("153", 1000));
                    break;
                case "154":
                    frames.Add(new Frame("154", 250));
                    frames.Add(new Frame("237", 250));
                    break;
                case "155":
                    frames.Add(new Frame("155", 1000));
                    break;
                case "156":
                    frames.Add(new Frame("156", 1000));
                    break;
                case "157":
                    frames.Add(new Frame("157", 1000));
                    break;
                case "158":
                    frames.Add(new Frame("158", 1000));
                    break;
                case "159":
                    frames.Add(new Frame("159", 1000));
                    break;
                case "160":
                    // Key "160" plays 923, 925 and 927 at 100 each, 300 per pass; none of these
                    // names equals the key.
                    frames.Add(new Frame("923", 100));
                    frames.Add(new Frame("925", 100));
                    frames.Add(new Frame("927", 100));
                    break;
                case "164":
                    // Keys "164", "264", "288" and "296" share one layout: four consecutive names
                    // starting at the key, at 100 each, 400 per pass. The names after the first in
                    // each run have no case of their own.
                    frames.Add(new Frame("164", 100));
                    frames.Add(new Frame("165", 100));
                    frames.Add(new Frame("166", 100));
                    frames.Add(new Frame("167", 100));
                    break;
                case "169":
                    frames.Add(new Frame("169", 1000));
                    break;
                case "170":
                    frames.Add(new Frame("170", 1000));
                    break;
                case "171":
                    frames.Add(new Frame("171", 1000));
                    break;
                case "172":
                    frames.Add(new Frame("172", 1000));
                    break;
                case "173":
                    frames.Add(new Frame("173", 1000));
                    break;
                case "174":
                    frames.Add(new Frame("174", 1000));
                    break;
                case "175":
                    frames.Add(new Frame("175", 1000));
                    break;
                case "176":
                    frames.Add(new Frame("176", 1000));
                    break;
                case "177":
                    frames.Add(new Frame("177", 1000));
                    break;
                case "178":
                    frames.Add(new Frame("178", 1000));
                    break;
                case "179":
                    frames.Add(new Frame("179", 1000));
                    break;
                case "180":
                    // Key "180" returns one frame named 989 instead of 180, at the same 1000 the
                    // fallback would use.
                    frames.Add(new Frame("989", 1000));
                    break;
                case "181":
                    frames.Add(new Frame("181", 1000));
                    break;
                case "182":
                    frames.Add(new Frame("182", 1000));
                    break;
                case "183":
                    frames.Add(new Frame("183", 1000));
                    break;
                case "184":
                    frames.Add(new Frame("184", 1000));
                    break;
                case "185":
                    frames.Add(new Frame("185", 1000));
                    break;
                case "186":
                    frames.Add(new Frame("186", 1000));
                    break;
                case "187":
                    frames.Add(new Frame("187", 1000));
                    break;
                case "188":
                    frames.Add(new Frame("188", 1000));
                    break;
                case "189":
                    frames.Add(new Frame("189", 1000));
                    break;
                case "190":
                    frames.Add(new Frame("190", 1000));
                    break;
                case "191":
                    frames.Add(new Frame("191", 1000));
                    break;
                case "192":
                    frames.Add(new Frame("192", 1000));
                    break;
                case "193":
                    frames.Add(new Frame("193", 1000));
                    break;
                case "194":
                    frames.Add(new Frame("194", 1000));
                    break;
                case "195":
                    frames.Add(new Frame("195", 1000));
                    break;
                case "197":
                    frames.Add(new Frame("197", 1000));
                    break;
                case "198":
                    frames.Add(new Frame("198", 1000));
                    break;
                case "199":
                    frames.Add(new Frame("199", 1000));
                    break;
                case "200":
                    frames.Add(new Frame("200", 1000));
                    break;
                case "201":
                    frames.Add(new Frame("201", 1000));
                    break;
                case "202":
                    frames.Add(new Frame("202", 1000));
                    break;
                case "203":
                    frames.Add(new Frame("203", 1000));
                    break;
                case "204":
                    frames.Add(new Frame("204", 1000));
                    break;
                case "205":
                    frames.Add(new Frame("205", 1000));
                    break;
                case "206":
                    frames.Add(new Frame("206", 1000));
                    break;
                case "208":
                    frames.Add(new Frame("208", 1000));
                    break;
                case "209":
                    frames.Add(new Frame("209", 1000));
                    break;
                case "213":
                    frames.Add(new Frame("213", 1000));
                    break;
                case "214":
                    frames.Add(new Frame("214", 1000));
                    break;
                case "215":
                    frames.Add(new Frame("215", 1000));
                    break;
                case "218":
                    frames.Add(new Frame("218", 1000));
                    break;
                case "219":
                    frames.Add(new Frame("219", 1000));
                    break;
                case "224":
                    frames.Add(new Frame("224", 1000));
                    break;
                case "225":
                    frames.Add(new Frame("225", 1000));
                    break;
                case "226":
                    frames.Add(new Frame("226", 1000));
                    break;
                case "227":
                    frames.Add(new Frame("227", 1000));
                    break;
                case "228":
                    frames.Add(new Frame("228", 1000));
                    break;
                case "229":
                    frames.Add(new Frame("229", 1000));
                    break;
                case "230":
                    // Nine frames at 300 each, 2700 per pass. The names 230, 231 and 232 appear
                    // three times, in three orders: 230-231-232, then 230-232-231, then
                    // 232-230-231. The blank lines mark those three groups. Keys "231" and "232"
                    // have no case of their own.
                    frames.Add(new Frame("230", 300));
                    frames.Add(new Frame("231", 300));
                    frames.Add(new Frame("232", 300));

                    frames.Add(new Frame("230", 300));
                    frames.Add(new Frame("232", 300));
                    frames.Add(new Frame("231", 300));

                    frames.Add(new Frame("232", 300));
                    frames.Add(new Frame("230", 300));
                    frames.Add(new Frame("231", 300));
                    break;

                case "233":
                    frames.Add(new Frame("233", 1000));
                    break;
                case "242":
                    frames.Add(new Frame("242", 1000));
                    break;
                case "243":
                    frames.Add(new Frame("243", 1000));
                    break;
                case "244":
                    frames.Add(new Frame("244", 1000));
                    break;
                case "245":
                    frames.Add(new Frame("245", 1000));
                    break;
                
                case "246":
                    // Same nine-frame layout as key "230", with 246, 247 and 248 in place of 230,
                    // 231 and 232. The two lists are separate, so reordering one does not reorder
                    // the other. Keys "247" and "248" have no cases.
                    frames.Add(new Frame("246", 300));
                    frames.Add(new Frame("247", 300));
                    frames.Add(new Frame("248", 300));

                    frames.Add(new Frame("246", 300));
                    frames.Add(new Frame("248", 300));
                    frames.Add(new Frame("247", 300));

                    frames.Add(new Frame("248", 300));
                    frames.Add(new Frame("246", 300));
                    frames.Add(new Frame("247", 300));
                    break;

                case "249":
                    frames.Add(new Frame("249", 1000));
                    break;
                case "256":
                    // Key "256" plays 731, 732 and 733 at 100 each, 300 per pass; none of these
                    // names equals the key.
                    frames.Add(new Frame("731", 100));
                    frames.Add(new Frame("732", 100));
                    frames.Add(new Frame("733", 100));
                    break;
                case "264":
                    frames.Add(new Frame("264", 100));
                    frames.Add(new Frame("265", 100));
                    frames.Add(new Frame("266", 100));
                    frames.Add(new Frame("267", 100));
                    break;
                case "270":
                    // Key "270" alternates two names, 416 and 418, at 500 each, 1000 per pass.
                    frames.Add(new Frame("416", 500));
                    frames.Add(new Frame("418", 500));
                    break;
                case "288":
                    frames.Add(new Frame("288", 100));
                    frames.Add(new Frame("289", 100));
                    frames.Add(new Frame("290", 100));
                    frames.Add(new Frame("291", 100));
                    break;
                case "296":
                    frames.Add(new Frame("296", 100));
                    frames.Add(new Frame("297", 100));
                    frames.Add(new Frame("298", 100));
                    frames.Add(new Frame("299", 100));
                    break;
                case "302":
                    // Keys "302", "303", "335", "405", "406" and "437" each pair the key's own
                    // frame with one other name at 250 apiece. The pairs are 302 with 336, 303
                    // with 337, 335 with 369, 405 with 407, 406 with 408, and 437 with 439.
                    frames.Add(new Frame("302", 250));
                    frames.Add(new Frame("336", 250));
                    break;
                case "303":
                    frames.Add(new Frame("303", 250));
                    frames.Add(new Frame("337", 250));
                    break;
                case "335":
                    frames.Add(new Frame("335", 250));
                    frames.Add(new Frame("369", 250));
                    break;
                case "405":
                    frames.Add(new Frame("405", 250));
                    frames.Add(new Frame("407", 250));
                    break;
                case "406":
                    frames.Add(new Frame("406", 250));
                    frames.Add(new Frame("408", 250));
                    break;
                case "428":
                    // Keys "428" and "429" each swap in one differently named frame, 434 and 465.
                    // They carry 100 instead of the 1000 the default branch would give.
                    frames.Add(new Frame("434", 100));
                    break;
                case "429":
                    frames.Add(new Frame("465", 100));
                    break;
                case "437":
                    frames.Add(new Frame("437", 250));
                    frames.Add(new Frame("439", 250));
                    break;
                case "460":
                    // Key "460" plays three consecutive names, 763, 764 and 765, at 250 each, 750
                    // per pass.
                    frames.Add(new Frame("763", 250));
                    frames.Add(new Frame("764", 250));
                    frames.Add(new Frame("765", 250));
                    break;
                case "461":
                    // Key "461" yields one frame named "0", the same name used by key "0" and by
                    // the egg cases further down. It carries 100000 instead of 1000.
                    frames.Add(new Frame("0", 100000));
                    break;
                case "474":
                    // Key "474" maps to a single frame named 987 with 1000.
                    frames.Add(new Frame("987", 1000));
                    break;
                case "492":
                    // Key "492" keeps its own name but carries 100000, one hundred times the
                    // fallback's 1000. So this case is not interchangeable with default, even
                    // though its frame name equals the key.
                    frames.Add(new Frame("492", 100000));
                    break;
                ///////END WORLD OBJECTS///////

                ///////START PLAYER/////////
                case "Walk":
                    // Six frames at 100 each, 600 per pass. WalkCarry below uses the same count
                    // and values with Carry-suffixed names.
                    frames.Add(new Frame("Walk1", 100));
                    frames.Add(new Frame("Walk2", 100));
                    frames.Add(new Frame("Walk3", 100));
                    frames.Add(new Frame("Walk4", 100));
                    frames.Add(new Frame("Walk5", 100));
                    frames.Add(new Frame("Walk6", 100));
                    break;

                case "JumpUp":
                    // JumpUp's three lead-in frames carry 35 each, 105 together. FallDown,
                    // JumpUpCarry and FallDownCarry use 100 for theirs, 300 together. All four
                    // cases end on a fourth frame carrying 10000000.
                    frames.Add(new Frame("JumpUp1", 35));
                    frames.Add(new Frame("JumpUp2", 35));
                    frames.Add(new Frame("JumpUp3", 35));
                    frames.Add(new Frame("JumpUp4", 10000000));
                    break;

                case "FallDown":
                    frames.Add(new Frame("FallDown1", 100));
                    frames.Add(new Frame("FallDown2", 100));
                    frames.Add(new Frame("FallDown3", 100));
                    frames.Add(new Frame("FallDown4", 10000000));
                    break;

                case "JumpUpCarry":
                    // Mirrors JumpUp frame for frame with Carry-suffixed names, but with 100
                    // instead of 35 for the first three values.
                    frames.Add(new Frame("JumpUpCarry1", 100));
                    frames.Add(new Frame("JumpUpCarry2", 100));
                    frames.Add(new Frame("JumpUpCarry3", 100));
                    frames.Add(new Frame("JumpUpCarry4", 10000000));
                    break;

                case "FallDownCarry":
                    frames.Add(new Frame("FallDownCarry1", 100));
                    frames.Add(new Frame("FallDownCarry2", 100));
                    frames.Add(new Frame("FallDownCarry3", 100));
                    frames.Add(new Frame("FallDownCarry4", 10000000));
                    break;

                case "Idle":
                    // Needed as an explicit case because the frame name is Idle1, not the key.
                    // Without this case, default would build a frame named "Idle". IdleCarry below
                    // works the same way.
                    frames.Add(new Frame("Idle1", 1000));
                    break;

                case "WalkCarry":
                    // Same six-frame, 100-each layout as Walk, giving 600 per pass with the
                    // Carry-suffixed names.
                    frames.Add(new Frame("WalkCarry1", 100));
                    frames.Add(new Frame("WalkCarry2", 100));
                    frames.Add(new Frame("WalkCarry3", 100));
                    frames.Add(new Frame("WalkCarry4", 100));
                    frames.Add(new Frame("WalkCarry5", 100));
                    frames.Add(new Frame("WalkCarry6", 100));
                    break;

                case "IdleCarry":
                    frames.Add(new Frame("IdleCarry1", 1000));
                    break;

                case "Grab":
                    // Grab1 gets 2000, then Grab2, Grab3 and Grab2 again get 300 each, 2900 per
                    // pass. The repeated Grab2 makes the list end on the same name it showed
                    // second.
                    frames.Add(new Frame("Grab1", 2000));
                    frames.Add(new Frame("Grab2", 300));
                    frames.Add(new Frame("Grab3", 300));
                    frames.Add(new Frame("Grab2", 300));
                    break;

                case "GrabJump":
                    // Three frames with a shorter first value: 200, 300, 300, for 800 per pass.
                    frames.Add(new Frame("GrabJump1", 200));
                    frames.Add(new Frame("GrabJump2", 300));
                    frames.Add(new Frame("GrabJump3", 300));
                    break;

                    //When climbing, repeatedly play left and right frames
                case "Climb":
                    // Each of the two names carries 250, so one left-right pair adds up to 500.
                    frames.Add(new Frame("ClimbLeft", 250));
                    frames.Add(new Frame("ClimbRight", 250));
                    break;

                //When stopped on ladder, only show left frame
                case "ClimbStill":
                    // Shares the ClimbLeft name with the first Climb frame but gives it 1000
                    // instead of 250. Either key therefore starts from the same frame name.
                    frames.Add(new Frame("ClimbLeft", 1000));
                    break;

                case "Door":
                    // The frame is named Door1, so this case gives a different result from
                    // default, which would name the frame "Door".
                    frames.Add(new Frame("Door1", 1000));
                    break;

                case "mandala1":
                    // Matches what default would build for this key: one frame named after the key
                    // with 1000. The same holds for mandala2 below.
                    frames.Add(new Frame("mandala1", 1000));
                    break;

                case "mandala2":
                    frames.Add(new Frame("mandala2", 1000));
                    break;

                ///////END PLAYER/////////


                ///////START ENEMIES/////////
                case "Tooth":
                    // Maps Tooth to a frame named Tooth1 with 1000; without the case, the frame
                    // would be named "Tooth".
                    frames.Add(new Frame("Tooth1", 1000));
                    break;


                case "Boss1EyeOpen":
                    // Boss1EyeOpen uses Boss1Eye1. Boss1EyeClosed and Boss1Eye both use Boss1Eye4,
                    // so those two keys return identical frame lists.
                    frames.Add(new Frame("Boss1Eye1", 1000));
                    break;
                case "Boss1EyeClosed":
                    frames.Add(new Frame("Boss1Eye4", 1000));
                    break;
                case "Boss1Eye":
                    frames.Add(new Frame("Boss1Eye4", 1000));
                    break;
                case "Boss1EyeOpening":
                    // Boss1EyeOpening and Boss1EyeClosing walk the same four names in opposite
                    // directions at 1000 each, 4000 per pass. Opening ends on Boss1Eye1, the frame
                    // of Boss1EyeOpen. Closing ends on Boss1Eye4, the frame of Boss1EyeClosed.
                    // Changing the names in one of these cases means checking the other three eye
                    // cases too.
                    frames.Add(new Frame("Boss1Eye4", 1000));
                    frames.Add(new Frame("Boss1Eye3", 1000));
                    frames.Add(new Frame("Boss1Eye2", 1000));
                    frames.Add(new Frame("Boss1Eye1", 1000));
                    break;
                case "Boss1EyeClosing":
                    frames.Add(new Frame("Boss1Eye1", 1000));
                    frames.Add(new Frame("Boss1Eye2", 1000));
                    frames.Add(new Frame("Boss1Eye3", 1000));
                    frames.Add(new Frame("Boss1Eye4", 1000));
                    break;
                case "Boss1":
                    // Key Boss1 maps to a frame name containing a dot, "Boss1.1"; Boss1Chin below
                    // likewise maps to Boss1Chin1.
                    frames.Add(new Frame("Boss1.1", 1000));
                    break;
                case "Boss1Chin":
                    frames.Add(new Frame("Boss1Chin1", 1000));
                    break;
                case "FallingSpike":
                    // FallingSpike maps to FallingSpike1. The two BrokenSpike keys that follow use
                    // their own key as the frame name at 1000, the same as default would give.
                    frames.Add(new Frame("FallingSpike1", 1000));
                    break;
                case "BrokenSpike1":
                    frames.Add(new Frame("BrokenSpike1", 1000));
                    break;
                case "BrokenSpike2":
                    frames.Add(new Frame("BrokenSpike2", 1000));
                    break;

                case "Boss1Tongue":
                    frames.Add(new Frame("Boss1Tongue1", 1000));
                    break;
                case "SleepingBoss":
                    // Two frames with very different values: SleepingBoss1 with 10000, then
                    // SleepingBoss2 with 750, 10750 per pass.
                    frames.Add(new Frame("SleepingBoss1", 10000));
                    frames.Add(new Frame("SleepingBoss2", 750));
                    break;
                case "PissedBoss":
                    // Two frames at 250 each. The first of them, PissedBoss1, is reused as the
                    // opening frame of Boss2Transform below.
                    frames.Add(new Frame("PissedBoss1", 250));
                    frames.Add(new Frame("PissedBoss2", 250));
                    break;
                case "AttackMode2Left":
                    // Two frames, AttackMode21 and AttackMode22, at 250 each, 500 per pass.
                    frames.Add(new Frame("AttackMode21", 250));
                    frames.Add(new Frame("AttackMode22", 250));
                    break;
                case "AttackMode2Right":
                    frames.Add(new Frame("AttackMode21", 250));
                    frames.Add(new Frame("AttackMode22", 250));
                    break;
                case "Boss2Part2Static":
                    // Uses only the first frame of the Boss2Part2 sequence below, with the same
                    // 250.
                    frames.Add(new Frame("Boss2Part2-1", 250));
                    break;
                case "Boss2Part2":
                    // Three numbered frames at 250 each, 750 per pass; Boss2Part3 further down has
                    // the same layout with its own names.
                    frames.Add(new Frame("Boss2Part2-1", 250));
                    frames.Add(new Frame("Boss2Part2-2", 250));
                    frames.Add(new Frame("Boss2Part2-3", 250));
                    break;
                case "Boss2Shooting":
                    // Boss2Shooting1 with 250, then Boss2Shooting2 with 150, 400 per pass.
                    frames.Add(new Frame("Boss2Shooting1", 250));
                    frames.Add(new Frame("Boss2Shooting2", 150));
                    break;
                case "Boss2Transform":
                    // Joins two sequences defined elsewhere in this switch: the first PissedBoss
                    // frame followed by the first Boss2Part2 frame, 250 each.
                    frames.Add(new Frame("PissedBoss1", 250));
                    frames.Add(new Frame("Boss2Part2-1", 250));
                    break;
                case "Boss2Part3":
                    // Three numbered Boss2Part3 frames at 250 each, 750 per pass.
                    frames.Add(new Frame("Boss2Part3-1", 250));
                    frames.Add(new Frame("Boss2Part3-2", 250));
                    frames.Add(new Frame("Boss2Part3-3", 250));

                    break;

                case "Boss3":
                    // From here through Boss4GiantSkullClosed, the single-frame boss cases carry
                    // 250 rather than the fallback's 1000. Cases whose frame name equals the key,
                    // such as Boss4Stand, still give a different result from default because of
                    // that value.
                    frames.Add(new Frame("Boss3Main", 250));
                    break;
                case "Boss3Eye":
                    // Two frames, Boss3WhiteEye and Boss3YellowEye, at 250 each, 500 per pass.
                    frames.Add(new Frame("Boss3WhiteEye", 250));
                    frames.Add(new Frame("Boss3YellowEye", 250));
                    break;
                case "Boss3DamageEye":
                    frames.Add(new Frame("Boss3DamageEye", 250));
                    break;
                case "Boss4":
                    frames.Add(new Frame("Boss4Main", 250));
                    break;
                case "Boss4Stand":
                    frames.Add(new Frame("Boss4Stand", 250));
                    break;
                case "Boss4MouthOpen":
                    frames.Add(new Frame("Boss4MouthOpen", 250));
                    break;
                case "Boss4Hadouken":
                    frames.Add(new Frame("Boss4Hadouken", 250));
                    break;
                case "Boss4Armless":
                    frames.Add(new Frame("Boss4Armless", 250));
                    break;
                case "Boss4GiantSkullOpen":
                    frames.Add(new Frame("Boss4GiantSkullOpen", 250));
                    break;
                case "Boss4GiantSkullClosed":
                    frames.Add(new Frame("Boss4GiantSkullClosed", 250));
                    break;
                case "Boss4GiantSkullChewing":
                    // Alternates the same two names used by the single-frame Boss4GiantSkullOpen
                    // and Boss4GiantSkullClosed cases, but at 500 each instead of 250.
                    frames.Add(new Frame("Boss4GiantSkullOpen", 500));
                    frames.Add(new Frame("Boss4GiantSkullClosed", 500));
                    break;
                case "Smoke":
                    // Each of the four values comes from its own Global.rnd.Next(500) call, made
                    // in list order while the list is built. The values are drawn anew on every
                    // request for Smoke, so separately requested Smoke animations can get
                    // different values from one another.
                    frames.Add(new Frame("276", Global.rnd.Next(500)));
                    frames.Add(new Frame("277", Global.rnd.Next(500)));
                    frames.Add(new Frame("278", Global.rnd.Next(500)));
                    frames.Add(new Frame("278", Global.rnd.Next(500)));
                    break;
                case "Rain":
                    // Two frames, Rain and Rain2, at 250 each, 500 per pass.
                    frames.Add(new Frame("Rain", 250));
                    frames.Add(new Frame("Rain2", 250));
                    break;
                case "WarlockDying":
                    // Three frames whose values double each step: 250, 500, 1000, 1750 per pass.
                    frames.Add(new Frame("Warlock1", 250));
                    frames.Add(new Frame("Warlock2", 500));
                    frames.Add(new Frame("Warlock3", 1000));
                    break;
                case "UpperLeftEgg":
                    // This case and the nine after it, through LowerRightEgg, share one layout.
                    // Each has sixteen frames that alternate a case-specific name with the frame
                    // "0", all at 250. That makes eight pairs and 4000 per pass, and every list
                    // ends on "0". Here the paired name is 280.
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("280", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "UpperRightEgg":
                    // Same sixteen-frame alternation as UpperLeftEgg, with 282 paired against "0".
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("282", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "UpperMiddle":
                    // Same alternation, with 281 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("281", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "LowerMiddle":
                    // Same alternation, with 377 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("377", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "MiddleUpperLeftEgg":
                    // Same alternation, with 312 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("312", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "MiddleUpperRightEgg":
                    // Same alternation, with 314 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("314", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "MiddleLowerLeftEgg":
                    // Same alternation, with 344 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("344", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "MiddleLowerRightEgg":
                    // Same alternation, with 346 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("346", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "LowerLeftEgg":
                    // Same alternation, with 376 paired against "0", eight pairs at 250 each.
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("376", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "LowerRightEgg":
                    // Same alternation, with 378 paired against "0", the last of the ten cases
                    // with this layout.
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    frames.Add(new Frame("378", 250));
                    frames.Add(new Frame("0", 250));
                    break;
                case "QueenTopMutating":
                    // Sixteen frames at 250 each, like the egg cases, but alternating 347 and 283.
                    // Neither name is "0", so the list ends on 283, 4000 per pass.
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    frames.Add(new Frame("347", 250));
                    frames.Add(new Frame("283", 250));
                    break;
                case "QueenBottomMutating":
                    // Same sixteen-frame layout as QueenTopMutating, alternating 379 and 315 at
                    // 250 each.
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    frames.Add(new Frame("379", 250));
                    frames.Add(new Frame("315", 250));
                    break;
                case "LeftHand":
                    // LeftHand, RightHand and Foot each map to a single frame with a "1" suffix on
                    // the key, at 1000.
                    frames.Add(new Frame("LeftHand1", 1000));
                    break;
                case "RightHand":
                    frames.Add(new Frame("RightHand1", 1000));
                    break;
                case "Foot":
                    frames.Add(new Frame("Foot1", 1000));
                    break;
                ///////END ENEMIES/////////

                case "718":
                    frames.Add(new Frame("718=", 1000));
                    break;
                case "782":
                    frames.Add(new Frame("782=", 1000));
                    break;
                case "663":
                    // Four frames, 663, 695, 727 and 791, at 3000 each, 12000 per pass. These are
                    // the largest repeated values of any multi-frame case.
                    frames.Add(new Frame("663", 3000));
                    frames.Add(new Frame("695", 3000));
                    frames.Add(new Frame("727", 3000));
                    frames.Add(new Frame("791", 3000));
                    break;

                // If case cannot be found, add a normal frame
                default:
                    // addFrame turns the key itself into the frame name with 1000. A null key is
                    // passed through unchanged, because nothing here checks it.
                    addFrame(frames, name);
                    break;
            }


            // Every key shares these constructor arguments; only frames varies. Editing any fixed
            // value here changes every animation the factory returns. A per-key difference would
            // have to be chosen inside the switch instead.
            Animation anim = new Animation(new Vector2(1, 1), new Vector2(1, 1), Color.White, null, 0, new Vector2(1, 1), new Vector2(1, 1),
                0, 0, 0, true, true, 0, false, frames);

            // Never null: each path reaches this point with a non-empty list and a newly
            // constructed Animation.
            return anim;
        }

        /// <summary>
        /// Appends one frame to the caller's list in place and returns nothing. Being public and
        /// static, it lets other code add a default-style frame to a list of its own. A null
        /// frameList throws NullReferenceException at the Add call.
        /// </summary>
        public static void addFrame(List<Frame> frameList, String name)
        {
            // The 1000 here matches the value the single-frame cases above spell out by hand.
            // Changing it alters every key that reaches default, but none of those explicit cases.
            frameList.Add(new Frame(name, 1000));
        }

    }
}
