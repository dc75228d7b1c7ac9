/*
 * Rewrites Persian text into contextual letter shapes and reversed visual order, so it can be
 * shown by drawing its characters plainly from left to right. MakeMePersianMatn wraps the text
 * into lines, MakeMePersian shapes each line word by word and hands it to reverseText, and
 * MakeMePersianNoRev shapes without reordering. Shaping goes through ConvertTOAval, ConvertTOVasat
 * and ConvertTOEnd, chosen by a letter's position in its word. They communicate through the static
 * IsChasban flag, and CheckFatha decides which characters count as marks that leave that flag
 * alone. ChangeNOFaToNoEng feeds reverseText; the other digit converter, CheckChasban and
 * AproximateVal are separate helpers.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FarsiSaz
{
    /// <summary>
    /// Joining state shared by all methods, cleared at the start of each word. It is true when the
    /// last letter emitted links to the letter after it. The medial and final converters read it to
    /// pick a joined or standalone shape, so letters must be converted strictly in order.
    /// </summary>
    static private bool IsChasban = false;
    
    /// <summary>
    /// Wraps Matn into lines shorter than count characters and returns each line shaped and
    /// reversed, followed by "\n". The text is written to persistentDataPath/temp/1.txt,
    /// overwriting it on each call, and read back with File.ReadAllLines, which splits it at
    /// "\r\n", "\n" or "\r". An empty Matn yields no lines, so the result is "".
    /// </summary>
    static public string MakeMePersianMatn(string Matn, int count)
    {
        string TotalMatn = "";
        // The folder must exist before the write, because File.WriteAllText does not create
        // missing directories and would throw.
        string newPath = Application.persistentDataPath + "/temp";
        if (!Directory.Exists(newPath))
            Directory.CreateDirectory(newPath);

        newPath += "/1.txt";
        File.WriteAllText(newPath, Matn);
        string[] readText = File.ReadAllLines(newPath);
        foreach (string s in readText)
        {
            // Splitting on single spaces turns a run of spaces into empty words, and each of those
            // still counts one character toward the width.
            string[] words = s.Split(' ');
            List<string> Lines = new List<string>();
            // x tracks the length of tmp, including the one trailing space added after every word.
            int x = 0;
            string tmp = "";
            for (int i = 0; i < words.Length; i++)
            {
                // This test keeps every wrapped line, trailing space included, under count
                // characters. With count 10 and the words "ab", "cde", "fghij", "ab " makes x 3
                // and "cde " makes it 7. Then 7 + 5 + 1 = 13 reaches 10, so "ab cde " is emitted
                // and "fghij " starts the next line.
                if (x > 0 && x + words[i].Length + 1 >= count)
                {
    
                    // An empty tmp is never added, so a too-long first word starts the first line.
                    // A single word longer than count is never split.
                    Lines.Add(tmp);
                    tmp = words[i] + " ";
                    x = words[i].Length + 1;
                }
                else
                {
                    tmp += words[i] + " ";
                    x = x + words[i].Length + 1;
                }
            }
            // The open line is always added, so every input line yields at least one output line;
            // a blank input line becomes the single word " ".
            Lines.Add(tmp);
            for (int i = 0; i < Lines.Count; i++)
            {
                // Each wrapped line is shaped and reversed on its own, so lines keep their
                // top-to-bottom order while the words inside each line are mirrored.
                TotalMatn += MakeMePersian(Lines[i]) + "\n";
            }
        }
        return TotalMatn;

    }

    /// <summary>
    /// Shapes one line and returns it in visual order. Punctuation is first padded into separate
    /// words, each word is shaped letter by letter, and the joined result goes through reverseText.
    /// The output begins and ends with a space. For "A B " the trailing space becomes the first
    /// character after reversal, and reverseText adds another space after the last word, giving "
    /// B' A' ".
    /// </summary>
    static public string MakeMePersian(string Matn)
    {
        string ConIng = "";

        string temp = "";
        int i;
        for (i = 0; i < Matn.Length; i++)
        {

            // Padding these characters with spaces makes each one a word of its own. A bracket or
            // quote then never takes part in letter joining, and reverseText can mirror it. For
            // example, "(سلام)" becomes " ( سلام ) ". Extra spaces made this way split into empty
            // words, and each empty word adds one more space to the output.
            if (Matn[i] == '(' || Matn[i] == ')' || Matn[i] == '،' || Matn[i] == '.' || Matn[i] == '?' || Matn[i] == ':'
                || Matn[i] == '«' || Matn[i] == '»' || Matn[i] == '"')
            {
                temp += " " + Matn[i] + " ";
            }
            else
            {
                temp += Matn[i];
            }
        }
        Matn = temp;
        string[] Words = Matn.Split(' ');
        for (int j = 0; j < Words.Length; j++)
        {
            // The joining state is cleared for each word, so a word's first letter never links to
            // the end of the word before it.
            IsChasban = false;
            

            string Temp1 = "";
            string Vaght = "";
            for (int q = 0; q < Words[j].Length; q++)
            {
                char s = Words[j][q];
                string check = Words[j];
                // A word longer than two characters that ends in marks (anything CheckFatha
                // accepts) loses them before shaping, down to two characters, so the real last
                // letter takes its final form. The marks are added back in order after the word.
                // All are detached on the first pass, and the loop bound and position tests below
                // use the shortened length.
                if (check.Length > 2)
                {
                    while (check.Length > 2 && CheckFatha(check[check.Length - 1]))
                    {
                        Vaght = check[check.Length - 1] + Vaght;
                        Words[j] = check = check.Remove(check.Length - 1);
                    }
                }
                // Shape by position. A one-letter word takes the standalone end form. Otherwise the
                // first letter takes the initial form, the last letter the final form, and anything
                // between the medial form.
                if (Words[j].Length == 1)
                { 

                    // A one-letter word always starts with IsChasban false, so ConvertTOEnd
                    // returns the plain standalone letter.
                    string End = ConvertTOEnd(s);                    
                    Temp1 += End;
                }
                else if (q == 0)
                {                  
                    string Aval = ConvertTOAval(s);
                    Temp1 += Aval;
                }  
                else if (q > 0 && q < Words[j].Length - 1)
                { 
                    // A middle letter's shape depends on the IsChasban value left by the letter
                    // before it. In "دست", د passes through unchanged and clears the state. So س
                    // at position 1 falls back to its initial form and sets the state, and ت then
                    // takes its joined final form.
                    string Vasat = ConvertTOVasat(s);                    
                    Temp1 +=  Vasat;
                }

                else
                {
                    string End = ConvertTOEnd(s);                   
                    Temp1 += End;
                }

            }
            // Detached trailing marks are appended after the shaped word, before the separating
            // space, so their original order is kept.
            ConIng += Temp1+ Vaght+" ";
        }

        // Besides mirroring the line, reverseText converts Persian digits to ASCII and keeps Latin
        // and numeric words readable left to right.
        ConIng = reverseText(ConIng);



        return ConIng;

    }

    /// <summary>
    /// Applies the same punctuation padding and positional shaping as MakeMePersian, but leaves
    /// words in logical order with a space after each and does not detach trailing marks. In a word
    /// ending with a diacritic, the mark is treated as the last letter. In "بتَ", for instance, ت
    /// gets a medial form instead of a final one.
    /// </summary>
    static public string MakeMePersianNoRev(string Matn)
    {
        string ConIng = "";

        string temp = "";
        int i;
        for (i = 0; i < Matn.Length; i++)
        {

            if (Matn[i] == '(' || Matn[i] == ')' || Matn[i] == '،' || Matn[i] == '.' || Matn[i] == '?' || Matn[i] == ':'
                || Matn[i] == '«' || Matn[i] == '»' || Matn[i] == '"')
            {
                temp += " " + Matn[i] + " ";
            }
            else
            {
                temp += Matn[i];
            }

        }
        Matn = temp;
        string[] Words = Matn.Split(' ');
        for (int j = 0; j < Words.Length; j++)
        {
            // The per-word reset is needed here as well, because the shaping methods read whatever
            // state the previous word left.
            IsChasban = false;
            for (int q = 0; q < Words[j].Length; q++)
            {
                char s = Words[j][q];
                if (Words[j].Length == 1)
                {

                    string End = ConvertTOEnd(s);
                    ConIng += End;
                }
                else if (q == 0)
                {                  
                    string Aval = ConvertTOAval(s);
                    ConIng += Aval;
                }
                else if (q > 0 && q < Words[j].Length - 1)
                {
                    string Vasat = ConvertTOVasat(s);
                    ConIng += Vasat;
                }

                else
                {
                    string End = ConvertTOEnd(s);
                    ConIng += End;
                }

            }
            ConIng += " ";
        }
        return ConIng;
    }

    /// <summary>
    /// Returns the initial form of a letter that joins on both sides and sets IsChasban. Any other
    /// character comes back unchanged. A mark or other non-letter leaves IsChasban as it was, while
    /// a right-joining letter such as ا or د, a Latin letter or a digit clears it. ConvertTOVasat
    /// also calls this to restart joining after a break.
    /// </summary>
    static private string ConvertTOAval(char s)
    {
        string ConIng = "";
        if (s == 'ب') { ConIng = "ﺑ"; IsChasban = true; }
        else if (s == 'ج') { ConIng = "ﺟ"; IsChasban = true; }
        else if (s == 'ث') { ConIng = "ﺛ"; IsChasban = true; }
        else if (s == 'پ') { ConIng = "ﭘ"; IsChasban = true; }
        else if (s == 'ت') { ConIng = "ﺗ"; IsChasban = true; }
        else if (s == 'خ') { ConIng = "ﺧ"; IsChasban = true; }
        else if (s == 'ح') { ConIng = "ﺣ"; IsChasban = true; }
        else if (s == 'چ') { ConIng = "ﭼ"; IsChasban = true; }
        else if (s == 'ض') { ConIng = "ﺿ"; IsChasban = true; }
        else if (s == 'ص') { ConIng = "ﺻ"; IsChasban = true; }
        else if (s == 'ش') { ConIng = "ﺷ"; IsChasban = true; }
        else if (s == 'س') { ConIng = "ﺳ"; IsChasban = true; }
        else if (s == 'غ') { ConIng = "ﻏ"; IsChasban = true; }
        else if (s == 'ع') { ConIng = "ﻋ"; IsChasban = true; }
        else if (s == 'ظ') { ConIng = "ﻇ"; IsChasban = true; }
        else if (s == 'ط') { ConIng = "ﻃ"; IsChasban = true; }
        else if (s == 'ل') { ConIng = "ﻟ"; IsChasban = true; }
        else if (s == 'ك') { ConIng = "ﻛ"; IsChasban = true; }
        else if (s == 'ک') { ConIng = "ﻛ"; IsChasban = true; }
        else if (s == 'گ') { ConIng = "ﮔ"; IsChasban = true; }
        else if (s == 'گ') { ConIng = "ﮔ"; IsChasban = true; }
        else if (s == 'ق') { ConIng = "ﻗ"; IsChasban = true; }
        else if (s == 'ف') { ConIng = "ﻓ"; IsChasban = true; }
        else if (s == 'ه') { ConIng = "ﻫ"; IsChasban = true; }
        else if (s == 'ن') { ConIng = "ﻧ"; IsChasban = true; }
        else if (s == 'ی') { ConIng = "ﻳ"; IsChasban = true; }
        else if (s == 'ي') { ConIng = "ﻳ"; IsChasban = true; }
        else if (s == 'م') { ConIng = "ﻣ"; IsChasban = true; }
        else if (s == 'ئ') { ConIng = "ﺋ"; IsChasban = true; }

        else
        {
            ConIng = s + "";
            // The empty statement keeps IsChasban unchanged for a mark, so a letter after a
            // diacritic can still link to the letter before it.
            if (CheckFatha(s))
                ;
            else
                IsChasban = false;
        }


        return ConIng;
    }
    /// <summary>
    /// Picks a shape for a middle letter from IsChasban. A dual-joining letter after a joining one
    /// gets its medial form and keeps the state. After a break, it falls back to ConvertTOAval for
    /// its initial form. A right-joining letter gets its joined or standalone final shape and
    /// clears the state, because nothing links to its left side.
    /// </summary>
    static private string ConvertTOVasat(char s)
    {
        string ConIng = "";

        // A standalone alef gets its standalone presentation form here. After a joining letter it
        // is handed to ConvertTOEnd, which also clears the state.
        if (s == 'ا')
        {

            if (!IsChasban)
            {
                ConIng = "ﺍ"; IsChasban = false;
            }
            else
            {
                ConIng = ConvertTOEnd(s);
            }

        }
        else if (s == 'ب')
        {
            if (IsChasban)
            {
                ConIng = "ﺒ"; IsChasban = true;
            }
            else
                ConIng = ConvertTOAval(s);

        }

        else if (s == 'پ')
        {
            if (IsChasban)
            { ConIng = "ﭙ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ج')
        {
            if (IsChasban)
            { ConIng = "ﺠ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'چ')
        {
            if (IsChasban)
            { ConIng = "ﭽ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ث')
        {
            if (IsChasban)
            { ConIng = "ﺜ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ت')
        {
            if (IsChasban)
            { ConIng = "ﺘ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }

        else if (s == 'ز')
        {
            if (IsChasban)
                ConIng = "ﺰ";
            else
                ConIng = "ز";
            IsChasban = false;
        }
        else if (s == 'ر')
        {
            if (IsChasban)
                ConIng = "ﺮ";
            else
                ConIng = "ر";
            // In "برف", ر follows an initial ب and takes its joined form, then clears the state,
            // so the final ف comes out standalone.
            IsChasban = false;
        }
        else if (s == 'ژ')
        {
            if (IsChasban)
                ConIng = "ﮋ";
            else
                ConIng = "ژ";
            IsChasban = false;
        }
        else if (s == 'ذ')
        {
            if (IsChasban)
                ConIng = "ﺬ";
            else
                ConIng = "ذ";
            IsChasban = false;
        }
        else if (s == 'د')
        {
            if (IsChasban)
                ConIng = "ﺪ";
            else
                ConIng = "د";
            IsChasban = false;
        }

        else if (s == 'گ')
        {
            // Unlike the other dual-joining letters, گ does not call ConvertTOAval when unjoined:
            // it writes its initial form directly and sets the state in both cases.
            if (IsChasban)
                ConIng = "ﮕ";
            else
                ConIng = "ﮔ";
            IsChasban = true;
        }

        else if (s == 'خ')
        {
            if (IsChasban)
            { ConIng = "ﺨ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ح')
        {
            if (IsChasban)
            { ConIng = "ﺤ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ض')
        {
            if (IsChasban)
            { ConIng = "ﻀ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ص')
        {
            if (IsChasban)
            { ConIng = "ﺼ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ش')
        {
            if (IsChasban)
            { ConIng = "ﺸ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'س')
        {
            if (IsChasban)
            { ConIng = "ﺴ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'غ')
        {
            if (IsChasban)
            { ConIng = "ﻐ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ع')
        {
            if (IsChasban)
            { ConIng = "ﻌ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ظ')
        {
            if (IsChasban)
            { ConIng = "ﻈ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ط')
        {
            if (IsChasban)
            { ConIng = "ﻄ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ل')
        {
            if (IsChasban)
            { ConIng = "ﻠ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ك')
        {
            if (IsChasban)
            { ConIng = "ﻜ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ک')
        {
            if (IsChasban)
            { ConIng = "ﻜ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ق')
        {
            if (IsChasban)
            { ConIng = "ﻘ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ف')
        {
            if (IsChasban)
            { ConIng = "ﻔ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ی')
        {
            if (IsChasban)
            { ConIng = "ﻴ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ي')
        {
            if (IsChasban)
            { ConIng = "ﻴ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'و')
        {
            // After a joining letter, و takes its joined form and clears the state. Otherwise
            // ConvertTOAval returns it unchanged and also clears the state, because CheckFatha is
            // false for و.
            if (IsChasban)
            { ConIng = "ﻮ"; IsChasban = false; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ه')
        {
            if (IsChasban)
            { ConIng = "ﻬ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ن')
        {
            if (IsChasban)
            { ConIng = "ﻨ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'م')
        {
            if (IsChasban)
            { ConIng = "ﻤ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }
        else if (s == 'ئ')
        {
            if (IsChasban)
            { ConIng = "ﺌ"; IsChasban = true; }
            else
                ConIng = ConvertTOAval(s);
        }

        else
        {
            ConIng = s + "";
            // A mark keeps the state, while a zero-width non-joiner clears it. In "بَتا", the
            // diacritic after ب leaves the state set, so ت takes its medial form and ا its joined
            // final form.
            if (CheckFatha(s) && s != '\u200C')
                ;
            else
                IsChasban = false;
        }

        return ConIng;
    }

    /// <summary>
    /// Returns a final shape. A listed letter gets its joined final form when IsChasban is set and
    /// its standalone form otherwise, and the state is then cleared. Unlisted characters pass
    /// through unchanged; marks keep the state and anything else clears it. Callers use it for last
    /// letters, one-letter words, and alef after a joined letter.
    /// </summary>
    static private string ConvertTOEnd(char s)
    {
        string ConIng = "";

        if (s == 'ا')
        {
            if (IsChasban)
                ConIng = "ﺎ";
            else
                ConIng = "ا";

            IsChasban = false;
        }
        else if (s == 'ب')
        {
            if (IsChasban)
                ConIng = "ﺐ";
            else
                ConIng = "ب";

            IsChasban = false;
        }
        else if (s == 'ج')
        {
            if (IsChasban)
                ConIng = "ﺞ";
            else
                ConIng = "ج";

            IsChasban = false;
        }
        else if (s == 'چ')
        {
            if (IsChasban)
                ConIng = "ﭻ";
            else
                ConIng = "چ";

            IsChasban = false;
        }
        else if (s == 'ث')
        {
            if (IsChasban)
                ConIng = "ﺚ";
            else
                ConIng = "ث";

            IsChasban = false;
        }
        else if (s == 'ت')
        {
            if (IsChasban)
                ConIng = "ﺖ";
            else
                ConIng = "ت";

            IsChasban = false;
        }
        else if (s == 'پ')
        {
            if (IsChasban)
                ConIng = "ﭗ";
            else
                ConIng = "پ";

            IsChasban = false;
        }
        else if (s == 'ز')
        {
            if (IsChasban)
                ConIng = "ﺰ";
            else
                ConIng = "ز";
            IsChasban = false;
        }
        else if (s == 'ر')
        {
            if (IsChasban)
                ConIng = "ﺮ";
            else
                ConIng = "ر";
            IsChasban = false;
        }
        else if (s == 'ژ')
        {
            if (IsChasban)
                ConIng = "ﮋ";
            else
                ConIng = "ژ";
            IsChasban = false;
        }
        else if (s == 'ذ')
        {
            if (IsChasban)
                ConIng = "ﺬ";
            else
                ConIng = "ذ";
            IsChasban = false;
        }
        else if (s == 'د')
        {
            if (IsChasban)
                ConIng = "ﺪ";
            else
                ConIng = "د";
            IsChasban = false;
        }
       
        else if (s == 'خ')
        {
            if (IsChasban)
                ConIng = "ﺦ";
            else
                ConIng = "خ";

            IsChasban = false;
        }
       
        else if (s == 'گ')
        {
            if (IsChasban)
                ConIng = "ﮓ";
            else
                ConIng = "گ";

            IsChasban = false;
        }
       
        else if (s == 'خ')
        {
            if (IsChasban)
                ConIng = "ﺦ";
            else
                ConIng = "خ";

            IsChasban = false;
        }
        else if (s == 'ح')
        {
            if (IsChasban)
                ConIng = "ﺢ";
            else
                ConIng = "ح";

            IsChasban = false;
        }
        else if (s == 'ض')
        {
            if (IsChasban)
                ConIng = "ﺾ";
            else
                ConIng = "ض";
            IsChasban = false;
        }
        else if (s == 'ص')
        {
            if (IsChasban)
                ConIng = "ﺺ";
            else
                ConIng = "ص";
            IsChasban = false;
        }
        else if (s == 'ش')
        {
            if (IsChasban)
                ConIng = "ﺶ";
            else
                ConIng = "ش";
            IsChasban = false;
        }
        else if (s == 'س')
        {
            if (IsChasban)
                ConIng = "ﺲ";
            else
                ConIng = "س";
            IsChasban = false;
        }
        else if (s == 'غ')
        {
            if (IsChasban)
                ConIng = "ﻎ";
            else
                ConIng = "غ";
            IsChasban = false;
        }
        else if (s == 'ع')
        {
            if (IsChasban)
                ConIng = "ﻊ";
            else
                ConIng = "ع";
            IsChasban = false;
        }
        else if (s == 'ظ')
        {
            if (IsChasban)
                ConIng = "ﻆ";
            else
                ConIng = "ظ";
            IsChasban = false;
        }
        else if (s == 'ط')
        {
            if (IsChasban)
                ConIng = "ﻂ";
            else
                ConIng = "ط";
            IsChasban = false;
        }
        else if (s == 'ل')
        {
            if (IsChasban)
                ConIng = "ﻞ";
            else
                ConIng = "ل";
            IsChasban = false;
        }
        else if (s == 'ك')
        {
            if (IsChasban)
                ConIng = "ﻚ";
            else
                ConIng = "ک";
            IsChasban = false;
        }
        else if (s == 'ک')
        {
            if (IsChasban)
                ConIng = "ﻚ";
            else
                ConIng = "ک";
            IsChasban = false;
        }
        else if (s == 'ق')
        {
            if (IsChasban)
                ConIng = "ﻖ";
            else
                ConIng = "ق";
            IsChasban = false;
        }
        else if (s == 'ف')
        {
            if (IsChasban)
                ConIng = "ﻒ";
            else
                ConIng = "ف";
            IsChasban = false;
        }
        else if (s == 'ی')
        {
            if (IsChasban)
                ConIng = "ﻰ";
            else
                ConIng = "ی";
            IsChasban = false;
        }
        else if (s == 'ي')
        {
            if (IsChasban)
                ConIng = "ﻰ";
            else
                ConIng = "ی";
            IsChasban = false;
        }
        else if (s == 'و')
        {
            if (IsChasban)
                ConIng = "ﻮ";
            else
                ConIng = "و";
            IsChasban = false;
        }
        else if (s == 'ه')
        {
            if (IsChasban)
                ConIng = "ﻪ";
            else
                ConIng = "ه";
            IsChasban = false;
        }
        else if (s == 'ن')
        {
            if (IsChasban)
                ConIng = "ﻦ";
            else
                ConIng = "ن";
            IsChasban = false;
        }
        else if (s == 'م')
        {
            if (IsChasban)
                ConIng = "ﻢ";
            else
                ConIng = "م";
            IsChasban = false;
        }
        else if (s == 'ئ')
        {
            if (IsChasban)
                ConIng = "ﺊ";
            else
                ConIng = "ﺉ";
            IsChasban = false;
        }
        else
        {
            if (CheckFatha(s))
                ;
            else
                IsChasban = false;
            ConIng = s + "";
        }

        return ConIng;
    }

    /// <summary>
    /// Produces visual order for a whole line. Reversing character by character flips both the
    /// letters inside words and the order of words. Words that must read left to right are then
    /// flipped back. For "ab 12 ", the full reversal gives " 21 ba". That splits into "", "21" and
    /// "ba", both are restored, and the line is rejoined as " 12 ab ".
    /// </summary>
    static public string reverseText(string Matn)
    {
        string ConIng = "";
        // Persian digits become ASCII first so the digit tests below catch them and restore their
        // order; the result keeps the ASCII digits.
        Matn = ChangeNOFaToNoEng(Matn);
        for (int i = Matn.Length - 1; i >= 0; i--)
            ConIng += Matn[i];
        // Splitting happens after the full reversal, so the array is already in right-to-left word
        // order and only individual words need fixing.
        string[] Words = ConIng.Split(' ');
        int d;
        for (int i = 0; i < Words.Length; i++)
        {
            // A word that parses as an integer reads backwards after the full reversal, so it is
            // reversed again, turning "21" back into "12".
            if (int.TryParse(Words[i].ToLower(), out d))
            {
                string s = "";
                for (int j = Words[i].Length - 1; j >= 0; j--)
                    s += Words[i][j];
                Words[i] = s;
            }
            else if (Words[i].ToLower().Contains("a") || Words[i].ToLower().Contains("b") || Words[i].ToLower().Contains("c") ||
                Words[i].ToLower().Contains("d") || Words[i].ToLower().Contains("e") || Words[i].ToLower().Contains("f") ||
                 Words[i].ToLower().Contains("g") || Words[i].ToLower().Contains("h") || Words[i].ToLower().Contains("i") ||
                 Words[i].ToLower().Contains("j") || Words[i].ToLower().Contains("k") || Words[i].ToLower().Contains("l") ||
                 Words[i].ToLower().Contains("m") || Words[i].ToLower().Contains("n") || Words[i].ToLower().Contains("o") ||
                 Words[i].ToLower().Contains("p") || Words[i].ToLower().Contains("q") || Words[i].ToLower().Contains("r") ||
                 Words[i].ToLower().Contains("s") || Words[i].ToLower().Contains("t") || Words[i].ToLower().Contains("u") ||
                 Words[i].ToLower().Contains("v") || Words[i].ToLower().Contains("w") || Words[i].ToLower().Contains("x") ||
                 Words[i].ToLower().Contains("y") || Words[i].ToLower().Contains("z") || Words[i].ToLower().Contains("0") ||
                 Words[i].ToLower().Contains("1") || Words[i].ToLower().Contains("2") || Words[i].ToLower().Contains("3") ||
                 Words[i].ToLower().Contains("4") || Words[i].ToLower().Contains("5") || Words[i].ToLower().Contains("6") ||
                 Words[i].ToLower().Contains("7") || Words[i].ToLower().Contains("8") || Words[i].ToLower().Contains("9") 
            )
            {
                // Any word holding an ASCII letter or digit anywhere is restored the same way. A
                // mixed word with Persian letters and a digit is therefore flipped back as a
                // whole, Persian part included.
                string s = "";
                for (int j = Words[i].Length - 1; j >= 0; j--)
                    s += Words[i][j];
                Words[i] = s;
            }
            else if (Words[i].Trim() == ")")
            {
                // Padding leaves brackets and guillemets as words of their own. Reversal puts each
                // one on the opposite side of its text, so it is swapped for its partner to keep
                // each pair opening toward its content. Trim lets a word with surrounding
                // non-space whitespace match as well.
                Words[i] = "(";
            }
            else if (Words[i].Trim() == "(")
            {
                Words[i] = ")";
            }
            else if (Words[i].Trim() == "«")
            {
                Words[i] = "»";
            }
            else if (Words[i].Trim() == "»")
            {
                Words[i] = "«";
            }
        }

        

        ConIng = "";
        // Every word gets a trailing space when rejoined, so the result ends with a space, and an
        // empty word from a leading space becomes a leading space.
        for (int i = 0; i < Words.Length; i++)
            ConIng += Words[i]+" ";



        return ConIng;
    }
    /// <summary>
    /// Maps each of the ten listed digits to the ASCII digit of the same value, one character at a
    /// time; all other characters are kept as they are.
    /// </summary>
    static public string ChangeNOFaToNoEng(string matn)
    {
        string temp = matn;
        temp = temp.Replace('١', '1');
        temp = temp.Replace('٢', '2');
        temp = temp.Replace('٣', '3');
        temp = temp.Replace('٤', '4');
        temp = temp.Replace('٥', '5');
        temp = temp.Replace('٦', '6');
        temp = temp.Replace('٧', '7');
        temp = temp.Replace('٨', '8');
        temp = temp.Replace('٩', '9');
        temp = temp.Replace('٠', '0');

        return temp;
    }
    /// <summary>
    /// Applies the inverse mapping digit by digit, so "305" becomes "٣٠٥". Because each Replace
    /// swaps single characters for characters outside the ASCII range, the order of the calls does
    /// not affect the result.
    /// </summary>
    static public string ChangeNOEngToNoFA(string matn)
    {
        string temp = matn;
        temp = temp.Replace('1', '١');
        temp = temp.Replace('2', '٢');
        temp = temp.Replace('3', '٣');
        temp = temp.Replace('4', '٤');
        temp = temp.Replace('5', '٥');
        temp = temp.Replace('6', '٦');
        temp = temp.Replace('7', '٧');
        temp = temp.Replace('8', '٨');
        temp = temp.Replace('9', '٩');
        temp = temp.Replace('0', '٠');

        return temp;
    }

    /// <summary>
    /// True for any character that is neither one of the listed Persian letters nor a Latin letter
    /// or digit. That covers diacritics, but also spaces, punctuation and other scripts. Such
    /// characters keep the joining state, save a zero-width non-joiner inside a word, which breaks
    /// it, and can be detached as a trailing mark.
    /// </summary>
    static private bool CheckFatha(char s)
    {
        if (s == 'ا') return false;
        else if (s == 'ب') return false;
        else if (s == 'ج') return false;
        else if (s == 'ث') return false;
        else if (s == 'پ') return false;
        else if (s == 'ت') return false;
        else if (s == 'خ') return false;
        else if (s == 'ح') return false;
        else if (s == 'چ') return false;
        else if (s == 'ض') return false;
        else if (s == 'ص') return false;
        else if (s == 'ش') return false;
        else if (s == 'س') return false;
        else if (s == 'غ') return false;
        else if (s == 'ع') return false;
        else if (s == 'ظ') return false;
        else if (s == 'ط') return false;
        else if (s == 'ل') return false;
        else if (s == 'ك') return false;
        else if (s == 'ک') return false;
        else if (s == 'گ') return false;
        else if (s == 'گ') return false;
        else if (s == 'ق') return false;
        else if (s == 'ف') return false;
        else if (s == 'ه') return false;
        else if (s == 'ن') return false;
        else if (s == 'ی') return false;
        else if (s == 'ي') return false;
        else if (s == 'م') return false;
        else if (s == 'ئ') return false;
        else if (s == 'ز') return false;
        else if (s == 'ر') return false;
        else if (s == 'ژ') return false;
        else if (s == 'ذ') return false;
        else if (s == 'د') return false;
        else if (s == 'و') return false;
        else if (s.ToString().ToLower().Contains("a") || s.ToString().ToLower().Contains("b") || s.ToString().ToLower().Contains("c") ||
                s.ToString().ToLower().Contains("d") || s.ToString().ToLower().Contains("e") || s.ToString().ToLower().Contains("f") ||
                 s.ToString().ToLower().Contains("g") || s.ToString().ToLower().Contains("h") || s.ToString().ToLower().Contains("i") ||
                 s.ToString().ToLower().Contains("j") || s.ToString().ToLower().Contains("k") || s.ToString().ToLower().Contains("l") ||
                 s.ToString().ToLower().Contains("m") || s.ToString().ToLower().Contains("n") || s.ToString().ToLower().Contains("o") ||
                 s.ToString().ToLower().Contains("p") || s.ToString().ToLower().Contains("q") || s.ToString().ToLower().Contains("r") ||
                 s.ToString().ToLower().Contains("s") || s.ToString().ToLower().Contains("t") || s.ToString().ToLower().Contains("u") ||
                 s.ToString().ToLower().Contains("v") || s.ToString().ToLower().Contains("w") || s.ToString().ToLower().Contains("x") ||
                 s.ToString().ToLower().Contains("y") || s.ToString().ToLower().Contains("z") || s.ToString().ToLower().Contains("0") ||
                 s.ToString().ToLower().Contains("1") || s.ToString().ToLower().Contains("2") || s.ToString().ToLower().Contains("3") ||
                 s.ToString().ToLower().Contains("4") || s.ToString().ToLower().Contains("5") || s.ToString().ToLower().Contains("6") ||
                 s.ToString().ToLower().Contains("7") || s.ToString().ToLower().Contains("8") || s.ToString().ToLower().Contains("9")
            )
            return false;
        return true;
    }
    /// <summary>
    /// Returns false only for the seven letters that join to the letter before them but never to
    /// the letter after (ا, ز, ر, ژ, ذ, د and و). Every other character gives true, including
    /// marks, spaces and Latin text.
    /// </summary>
    static private bool CheckChasban(char s)
    {
        if (s == 'ا') return false;
        else if (s == 'ز') return false;
        else if (s == 'ر') return false;
        else if (s == 'ژ') return false;
        else if (s == 'ذ') return false;
        else if (s == 'د') return false;
        else if (s == 'و') return false;
        return true;
    }

    /// <summary>
    /// Abbreviates a count for display. Values below 100, including every negative, are shown
    /// exactly, and 100 to 999 all show "100+". Thousands and millions use integer division, which
    /// truncates, so 1500 gives "1K", 999999 gives "999K" and 2500000 gives "2M".
    /// </summary>
    static public string AproximateVal(int val)
    {
        if (val < 100)
            return val.ToString();
        else if (val >= 100 && val < 1000)
            return "100+";
        else if (val >= 1000 && val < 1000000)
            return (val / 1000) + "K";
        else
            return (val / 1000000) + "M";
    }
}
