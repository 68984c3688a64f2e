/*
 * Holds static text fragments that, joined with generated values between them, form one
 * self-contained HTML page with a playable word search. The fragments fit together in this order:
 * HtmlHeadStyle, the title, HtmlTitleScriptStart, a script block that declares size, gridText,
 * wordsClue and wordsGrid (str2x is a sample), a render script, the help text, the game logic, the
 * completion message and a footer. Each fragment stops inside an open construct that the next one
 * closes. The Compact render, logic and footer strings give a variant that never reads a selection
 * right to left and does not submit the page when the game is solved.
 */
using System;

namespace EasyLearn
{
    /// <summary>
    /// Word search game as HMTL exporter
    /// </summary>
    public class WordSearchToHtml
    {
        /// <summary>
        /// Every member is static, so the fragments are read without an instance and an instance
        /// holds no state.
        /// </summary>
        public WordSearchToHtml()
        {
        }

		/// <summary>
		/// Opens the page with a doctype, a UTF-8 charset meta tag and the CSS classes that the
		/// scripts switch between. Grid buttons use gridEmpty at rest, gridMouse under the pointer
		/// or along the selection, and gridGuessed once they are part of a found word. Clue buttons
		/// use clueNotKnown, clueGuessing while chosen and clueKnown once found. The scripts assign
		/// these names as plain text, so a class renamed here must also be renamed there. The
		/// string ends inside an open title element, so the page title goes right after it.
		/// </summary>
		public static string HtmlHeadStyle =
@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"">
<html><meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
<style type=""text/css"">
    <!--
    .copyRight {
	font: 70% sans-serif;
	color: Red;
    }
    .help {
        background: Silver;
        font: sans-serif;
        margin: 0 0 0 0;
        padding: 0 0 0 0;
        text-align: center;
        vertical-align: middle;
    }
    .gridEmpty {
        background: White;
        border: none;
        font: sans-serif;
        width: 20px;
        height: 20px;
        margin: 0 0 0 0;
        padding: 0 0 0 0;
        text-align: center;
        vertical-align: middle;
    }

    .gridMouse {
        background: Aqua;
        border: none;
        font: sans-serif;
        width: 20px;
        height: 20px;
        margin: 0 0 0 0;
        padding: 0 0 0 0;
        text-align: center;
        vertical-align: middle;
    }
    .gridGuessed {
        background: Silver;
        border: none;
        font: sans-serif;
        width: 20px;
        height: 20px;
        margin: 0 0 0 0;
        padding: 0 0 0 0;
        text-align: center;
        text-decoration: line-through;
        vertical-align: middle;
    }

    .clueNotKnown {
        background: #ffff88;
        border: none;
  			text-align: left;
        height: 20px;
        font: sans-serif;
        margin: 0 0 0 0;
        padding: 0 0 0 0;
    }
    .clueKnown {
        background: Silver;
        border: none;
        height: 20px;
        font: sans-serif;
        margin: 1 1 1 1;
        padding: 0 0 0 0;
        text-decoration: line-through;
    }
    .clueGuessing {
        background: Aqua;
        border: none;
        height: 20px;
        font: sans-serif;
        margin: 1 1 1 1;
        padding: 0 0 0 0;
    }
    -->
</style>
<head>
<title>";

		/// <summary>
		/// Closes the title element, then opens the script element and an HTML comment inside it;
		/// both footers close these with // --&gt; and &lt;/script&gt;. The next text is the data
		/// block that declares size, gridText, wordsClue and wordsGrid as globals, and every later
		/// script reads those four names. The title inserted before this string sits in plain HTML,
		/// so markup characters in it would be parsed as tags.
		/// </summary>
		public static string HtmlTitleScriptStart = @"</title>
<script type=""text/javascript"">
<!--
/////////////////";

        /// <summary>
        /// A sample data block in the form the scripts read. size is the side of the square grid.
        /// gridText holds the letters row by row, with the letter at row r and column c at index r
        /// * size + c, so a full grid takes size * size letters. wordsClue gives the labels on the
        /// clue buttons, and wordsGrid gives the letters a selection must equal, paired by index;
        /// both have 41 entries here. Words are written into value="..." attributes, so a double
        /// quote in one would end the attribute early.
        /// </summary>
        public static string str2x =
@"var size = 20;
var gridText = ""ledenakj ah df k asd kj dubenfshkafjhsdkfjhsdkfjhskdfjhskjfdhskdfjhsdkjfh"";
var wordsClue = [
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen""];
var wordsGrid = [
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen"",""červen"",""červenec"",""srpen"",""září"",""říjen"",""listopad"",""prosinec"",
        ""leden"",""únor"",""březen"",""duben"",""květen""];
";

        /// <summary>
        /// Writes the page body while it loads. Each grid letter becomes a button with id
        /// g{row}_{col}, so cell (3,7) is g3_7, and its handlers carry row and column as literals.
        /// The handler functions come later in the same script element and run only on user events.
        /// Clue buttons get id c{index} and are laid out column by column: numCols =
        /// ceil(wordsClue.length / size), and row i of column j shows index i + j * size. With 41
        /// clues and size 20 that gives 3 columns, the third holding only index 40. The help text
        /// goes next inside a single-quoted string, so any quote, backslash or line break in it
        /// must be escaped.
        /// </summary>
        public static string GridRenderScript =
@"/////////////////
document.write('<table>');
document.write('<tr><td>');

document.write('<table border=""0"" cellpadding=""0"" cellspacing=""1"" bgcolor=""#000000"">');
var ind;
var c;
for (var row = 0; row < size; row++) {
    document.write('<tr>');
    for (var col = 0; col < size; col++) {
        ind = row * size + col;
        c = gridText.substring(ind, ind + 1);
        document.write('<td class=""grid""><input id=""g' + row + '_' + col +
                       '"" type=""button"" class=""gridEmpty"" value=""' + c + '"" ' +
                       'onclick=""gridMouseClick(' + row + ',' + col + ');"" ' +
                       'onmouseover=""gridMouseOver(' + row + ',' + col + ');"" ' +
                       'onmouseout=""gridMouseOut(' + row + ',' + col + ');"" ' + '></td>');
    }
    document.write('</tr>');
}
document.write('</table>');
document.write('</td><td valign=""top"">');
document.write('<table border=""0"" cellpadding=""0"" cellspacing=""1"">');
var numCols = Math.ceil(wordsClue.length / size);
for (var i = 0; i < size; i++) {
    document.write('<tr>');
    for (var j = 0; j < numCols; j++) {
        if ( i + j * size < wordsClue.length) {
            ind = i + j * size;
          document.write('<td class=""grid"">'+'<input id=""c' + ind +
                   '"" type=""button"" class=""clueNotKnown"" value=""' + wordsClue[ind] + '"" ' +
                   'onclick=""clueMouseClick(' + ind + ');"" ' + '></td>');
        }
    }
    document.write('</tr>');
}
document.write('</table>');
document.write('</td></tr>');document.write('<tr><td class=""help"" colspan=""2"">');document.write('";

		/// <summary>
		/// Closes the help row and holds the game logic. Grid clicks do nothing until a clue is
		/// chosen. The first click stores the start cell. The second click compares the letters
		/// from start to end with wordsGrid, then deselects the clue and clears the highlight
		/// whether or not they matched. startRow and startCol are reset last because setClueGuessed
		/// still reads them. The step per cell is round(|delta|/len) with the sign of delta, alike in
		/// both senses: from (0,0) to (2,5), len is 6,
		/// rowAdd = round(2/6) = 0 and colAdd = round(5/6) = 1, so an off-line selection reads a
		/// horizontal run, and a word is read right to left when its last letter lies left of its
		/// first. Cells marked in gridGuessed keep that class on every
		/// repaint. Each clue index is tracked on its own, so a repeated word must be found once
		/// per entry. The string ends inside alert(', so the completion message goes next under the
		/// same quoting rule. The message shows only when every clue is found and an element with
		/// id solved exists.
		/// </summary>
		public static string GameLogicScript =
@"');
document.write('</td></tr>');
document.write('</table>');
document.write('<div class=""copyRight"">Generated by EasyLearn, <a href=""http://www.maker.example"">www.maker.example</a>.&nbsp;&nbsp;&nbsp;&nbsp;© Ing. Jan Novak</div>');
//////////////////////////////
var startRow = -1;
var startCol = -1;
var wordsClueKnown;

var gridGuessed = new Array(size);
for(var i=0;i<size;i++) {
    gridGuessed[i]=new Array(size);
    for(var j=0;j<size;j++) {
        gridGuessed[i][j]=false;
    }
}
wordsClueKnown = new Array(wordsClue.length);
for (var i=0;i<wordsClueKnown.length;i++)
    wordsClueKnown[i]=false;
if (!document.getElementById && document.all) document.getElementById = document.all;

function debug(txt) {
    document.getElementById('debug').value = txt;
}function gridMouseClick(row, col) {
    if (clueInd == -1)
        return;
    var selectedText;
    if (startRow == -1) {
        startRow = row;
        startCol = col;
    }
    else {
        if (clueInd != -1) {
            //debug( startRow+"":""+row+"":""+startCol+"":""+col);
            selectedText = getSelectedText(row, col);
            if (selectedText == wordsGrid[clueInd]) {
                setClueGuessed(row,col);
            }
        }
        clueMouseClick(-1);
        setGridsColor(startRow, startCol, row, col, 'gridEmpty');
        startRow = -1;
        startCol = -1;
    }
    gridMouseOver(row, col);
}

function gridMouseOver(row, col) {
    //debug( startRow+"":""+row+"":""+col);
    if (clueInd == -1)
        return;
    if (startRow == -1) {
        setGridsColor(row, col, row, col, 'gridMouse');
    }
    else {
        setGridsColor(startRow, startCol, row, col, 'gridMouse');
    }
}

function gridMouseOut(row, col) {
    if (clueInd == -1)
        return;
    if (startRow == -1) {
        setGridsColor(row, col, row, col, 'gridEmpty');
    }
    else {
        setGridsColor(startRow, startCol, row, col, 'gridEmpty');
    }
}
function directionAdd(x1, x2, len) {
    if (x1 == x2)
        return 0;
    else
        return (x2 > x1 ? 1 : -1) * Math.round(Math.abs(x2 - x1) / len);
}

function getSelectedText(row, col) {
    var res;
    var len;
    var rowAdd;
    var colAdd;
    if (startRow == -1) {
        return '';
    }
    else {
        res = '';
        len = Math.max(Math.abs(startRow - row), Math.abs(startCol - col)) + 1;
        rowAdd = directionAdd(startRow, row, len);
        colAdd = directionAdd(startCol, col, len);
        for (var i = 0; i < len; i++) {
            ind = (startRow + i * rowAdd) * size + (startCol + i * colAdd);
            res += gridText.substring(ind, ind + 1);
        }
        return res;
    }
}
function setGridsColor(row1,col1,row2,col2,className) {
    if (col < startCol)
       col = startCol;
    var len = Math.max(Math.abs(row2 - row1), Math.abs(col2 - col1)) + 1;
    var rowAdd = directionAdd(row1, row2, len);
    var colAdd = directionAdd(col1, col2, len);
    var el;
    for (var i = 0; i < len; i++) {
        var row=(row1 + i * rowAdd);
        var col=(col1 + i * colAdd);
        //debug( 'g' + row + '_' + col);
        el = document.getElementById('g' + row + '_' + col);
        if (el != null)
            if (gridGuessed[row][col])
                el.className = ""gridGuessed"";
            else
                el.className = className;

    }
}
function setClueGuessed(row,col) {
    wordsClueKnown[clueInd] = true;
    var len = Math.max(Math.abs(row - startRow), Math.abs(col - startCol)) + 1;
    var rowAdd = directionAdd(startRow, row, len);
    var colAdd = directionAdd(startCol, col, len);
    var el;
    //debug( len+"":""+startRow+"":""+row+"":""+startCol+"":""+col);
    for (var i = 0; i < len; i++) {
        gridGuessed[startRow + i * rowAdd][startCol + i * colAdd]=true;
    }
    var ex=false;
		for(var i=0;i<wordsClueKnown.length;i++)
		    if(!wordsClueKnown[i])
				    ex=true;
		if(!ex) {
	    el = document.getElementById('solved');
      if (el != null) {
          el.value = ""1"";		  alert('";

		/// <summary>
		/// Closes the alert, submits the form named submit, and ends the page. clueInd is declared
		/// here, after the functions that read it. Those functions run only on user events, and by
		/// then clueInd holds -1. Passing -1 to clueMouseClick deselects: the old clue gets back
		/// clueKnown or clueNotKnown, and the lookup of c-1 finds nothing. The body holds that form
		/// with the field solved, without which the completion message does not show.
		/// </summary>
		public static string ScriptFooter =
@"');
    			document.forms['submit'].submit();
  		}
        }
}
var clueInd = -1;
function clueMouseClick(ind) {
    if (clueInd!=-1) {
        if ( !wordsClueKnown[clueInd])
            setClueColor(clueInd,""clueNotKnown"");
        else
            setClueColor(clueInd,""clueKnown"");
    }
    clueInd = ind;
    setClueColor(ind,""clueGuessing"");
}

function setClueColor(ind,className) {
    var el = document.getElementById('c' + ind);
    if (el != null)
        el.className = className;
}

//////////////////////////////
// -->
</script>
</head>
<body>
<form name=""submit""><input type=""hidden"" id=""solved"" name=""solved"" value=""0""></form>
</body>
</html>";

		/// <summary>
		/// Writes the same grid and clue tables as GridRenderScript, with the same ids g{row}_{col}
		/// and c{index} and the same handler calls, which GameLogicScriptCompact and
		/// ScriptFooterCompact look up. It differs only in lacking the leading comment line. Like
		/// GridRenderScript, it ends inside document.write(' so the help text follows under the
		/// same quoting rule.
		/// </summary>
		public static string GridRenderScriptCompact =
@"document.write('<table>');
document.write('<tr><td>');


document.write('<table border=""0"" cellpadding=""0"" cellspacing=""1"" bgcolor=""#000000"">');
var ind;
var c;
for (var row = 0; row < size; row++) {
    document.write('<tr>');
    for (var col = 0; col < size; col++) {
        ind = row * size + col;
        c = gridText.substring(ind, ind + 1);
        document.write('<td class=""grid""><input id=""g' + row + '_' + col +
                       '"" type=""button"" class=""gridEmpty"" value=""' + c + '"" ' +
                       'onclick=""gridMouseClick(' + row + ',' + col + ');"" ' +
                       'onmouseover=""gridMouseOver(' + row + ',' + col + ');"" ' +
                       'onmouseout=""gridMouseOut(' + row + ',' + col + ');"" ' + '></td>');
    }
    document.write('</tr>');
}
document.write('</table>');
document.write('</td><td valign=""top"">');
document.write('<table border=""0"" cellpadding=""0"" cellspacing=""1"">');
var numCols = Math.ceil(wordsClue.length / size);
for (var i = 0; i < size; i++) {
    document.write('<tr>');
    for (var j = 0; j < numCols; j++) {
        if ( i + j * size < wordsClue.length) {
            ind = i + j * size;
          document.write('<td class=""grid"">'+'<input id=""c' + ind +
                   '"" type=""button"" class=""clueNotKnown"" value=""' + wordsClue[ind] + '"" ' +
                   'onclick=""clueMouseClick(' + ind + ');"" ' + '></td>');
        }
    }
    document.write('</tr>');
}
document.write('</table>');
document.write('</td></tr>');document.write('<tr><td class=""help"" colspan=""2"">');document.write('";

		/// <summary>
		/// Same game logic as GameLogicScript, except that an end column left of the start is
		/// raised to the start column, as no word of four directions runs right to left. It
		/// likewise ends inside alert(' for the completion message.
		/// </summary>
		public static string GameLogicScriptCompact =
@"');
document.write('</td></tr>');
document.write('</table>');
document.write('<div class=""copyRight"">Generated by EasyLearn, <a href=""http://www.maker.example"">www.maker.example</a>.&nbsp;&nbsp;&nbsp;&nbsp;© Ing. Jan Novak</div>');
//////////////////////////////
var startRow = -1;
var startCol = -1;
var wordsClueKnown;

var gridGuessed = new Array(size);
for(var i=0;i<size;i++) {
    gridGuessed[i]=new Array(size);
    for(var j=0;j<size;j++) {
        gridGuessed[i][j]=false;
    }
}
wordsClueKnown = new Array(wordsClue.length);
for (var i=0;i<wordsClueKnown.length;i++)
    wordsClueKnown[i]=false;
if (!document.getElementById && document.all) document.getElementById = document.all;

function debug(txt) {
    document.getElementById('debug').value = txt;
}

function gridMouseClick(row, col) {
    if (clueInd == -1)
        return;
    var selectedText;
    if (startRow == -1) {
        startRow = row;
        startCol = col;
    }
    else {
        if (clueInd != -1) {
            //debug( startRow+"":""+row+"":""+startCol+"":""+col);
            selectedText = getSelectedText(row, col);
            if (selectedText == wordsGrid[clueInd]) {
                setClueGuessed(row,col);
            }
        }
        clueMouseClick(-1);
        setGridsColor(startRow, startCol, row, col, 'gridEmpty');
        startRow = -1;
        startCol = -1;
    }
    gridMouseOver(row, col);
}

function gridMouseOver(row, col) {
    //debug( startRow+"":""+row+"":""+col);
    if (clueInd == -1)
        return;
    if (startRow == -1) {
        setGridsColor(row, col, row, col, 'gridMouse');
    }
    else {
        setGridsColor(startRow, startCol, row, col, 'gridMouse');
    }
}

function gridMouseOut(row, col) {
    if (clueInd == -1)
        return;
    if (startRow == -1) {
        setGridsColor(row, col, row, col, 'gridEmpty');
    }
    else {
        setGridsColor(startRow, startCol, row, col, 'gridEmpty');
    }
}
function directionAdd(x1, x2, len) {
    if (x1 == x2)
        return 0;
    else
        return (x2 > x1 ? 1 : -1) * Math.round(Math.abs(x2 - x1) / len);
}

function getSelectedText(row, col) {
    var res;
    var len;
    var rowAdd;
    var colAdd;
    if (startRow == -1) {
        return '';
    }
    else {
        res = '';
        if (col < startCol)
           col = startCol;
        len = Math.max(Math.abs(startRow - row), Math.abs(startCol - col)) + 1;
        rowAdd = directionAdd(startRow, row, len);
        colAdd = directionAdd(startCol, col, len);
        for (var i = 0; i < len; i++) {
            ind = (startRow + i * rowAdd) * size + (startCol + i * colAdd);
            res += gridText.substring(ind, ind + 1);
        }
        return res;
    }
}
function setGridsColor(row1,col1,row2,col2,className) {
    if (col2 < col1)
       col2 = col1;
    var len = Math.max(Math.abs(row2 - row1), Math.abs(col2 - col1)) + 1;
    var rowAdd = directionAdd(row1, row2, len);
    var colAdd = directionAdd(col1, col2, len);
    var el;
    for (var i = 0; i < len; i++) {
        var row=(row1 + i * rowAdd);
        var col=(col1 + i * colAdd);
        //debug( 'g' + row + '_' + col);
        el = document.getElementById('g' + row + '_' + col);
        if (el != null)
            if (gridGuessed[row][col])
                el.className = ""gridGuessed"";
            else
                el.className = className;

    }
}
function setClueGuessed(row,col) {
    if (col < startCol)
       col = startCol;
    wordsClueKnown[clueInd] = true;
    var len = Math.max(Math.abs(row - startRow), Math.abs(col - startCol)) + 1;
    var rowAdd = directionAdd(startRow, row, len);
    var colAdd = directionAdd(startCol, col, len);
    var el;
    //debug( len+"":""+startRow+"":""+row+"":""+startCol+"":""+col);
    for (var i = 0; i < len; i++) {
        gridGuessed[startRow + i * rowAdd][startCol + i * colAdd]=true;
    }
    var ex=false;
		for(var i=0;i<wordsClueKnown.length;i++)
		    if(!wordsClueKnown[i])
				    ex=true;
		if(!ex) {
	    el = document.getElementById('solved');
      if (el != null) {
          el.value = ""1"";		  alert('";

		/// <summary>
		/// Finishes the Compact page like ScriptFooter, except that after the completion alert it
		/// leaves the page in place: the hidden field solved is set to 1 and no form is submitted.
		/// clueInd again starts at -1, so grid clicks and hover do nothing until a clue button is
		/// clicked. The form with the field solved is still written, and the completion message
		/// shows only when that field is found.
		/// </summary>
		public static string ScriptFooterCompact =
@"');
  		}
        }
}
var clueInd = -1;
function clueMouseClick(ind) {
    if (clueInd!=-1) {
        if ( !wordsClueKnown[clueInd])
            setClueColor(clueInd,""clueNotKnown"");
        else
            setClueColor(clueInd,""clueKnown"");
    }
    clueInd = ind;
    setClueColor(ind,""clueGuessing"");
}

function setClueColor(ind,className) {
    var el = document.getElementById('c' + ind);
    if (el != null)
        el.className = className;
}

//////////////////////////////
// -->
</script>
</head>
<body>
<form name=""submit""><input type=""hidden"" id=""solved"" name=""solved"" value=""0""></form>
</body>
</html>";

   	}
}
