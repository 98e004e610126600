/*
 * Steps a rectangle across a sprite sheet in texture space to pick the current cell, which a
 * caller reads from DrawSprite and applies as a texture offset and scale. Init stores the
 * settings, sizes a cell as 1/_rowcount wide and 1/_columncount tall, and places the rect on the
 * start cell for the direction. UpdateSprite then either puts the rect on the cell numbered _frame
 * or, in the timed modes, moves it one cell each time the play delay passes, handing the end of
 * the sheet to checkplaystate. PlayAgain repeats Init's reset using the stored settings.
 */
using UnityEngine;
using System.Security.Cryptography;

public class Sprite : ScriptableObject
{
    private float _previous_time;
    private Texture _image;

    public  enum playDirection
    {
        FORWARD,
        BACKWARD

    };

    public  enum playType
    {
        PLAYONCE,
        PLAYONCE_AND_STOP,
        PLAYLOOP,
        FRAME,
        PAUSE,
        STOP

    };

    /// <summary>
    /// As Init's sizing shows, _rowcount is the number of cells across a row and _columncount the
    /// number of rows; _frame counts from 0 at the top-left cell.
    /// </summary>
    public struct sprite_data
    {
        public Texture _spriteImage;
        public int _rowcount;
        public int _columncount;
        public playDirection _direction;
        public float _playdelay;
        public playType _playtype;
        public int _frame;
    };

    /// <summary>
    /// The sheet loaded here is replaced by _spriteImage on the next Init or PlayAgain.
    /// </summary>
    public void ChangeSourceSheet(string path)
    {
        _image = Resources.Load(path) as Texture2D;
    }
    public void setrowcount(int val)
    {
        _sprite_data._rowcount = val;
    }
    public void setcolumn(int val)
    {
        _sprite_data._columncount = val;
    }
    public void setplaydirection(playDirection dir)
    {
        _sprite_data._direction = dir;
    }
    public void setplaydelay(float delay)
    {
        _sprite_data._playdelay = delay;
    }
    public void setplaytype(playType type)
    {
        _sprite_data._playtype = type;
    }

    public sprite_data _sprite_data;

    private Rect _dimensions;
    /// <summary>
    /// Set when a timed animation reaches the end of the sheet; only Init and PlayAgain clear it,
    /// so it stays true after a loop wraps.
    /// </summary>
    private bool _complete;

    public bool getcompleted()
    {
        return _complete;
    }
    public int getframe()
    {
        return _sprite_data._frame;
    }
    public int getrowcount()
    {
        return _sprite_data._rowcount;
    }
    public int getcolumncount()
    {
        return _sprite_data._columncount;
    }
    public playDirection getplaydirection()
    {
        return _sprite_data._direction;
    }
    public float getplaydelay()
    {
        return _sprite_data._playdelay;
    }
    public playType getplaytype()
    {
        return _sprite_data._playtype;
    }

    public void Init(sprite_data data)
    {
        _complete = false;
        _sprite_data = data;
        _image = _sprite_data._spriteImage;
        // Both counts must be above zero: a zero makes the cell size infinite, and the FRAME path
        // divides the integer _frame by _rowcount. A 4 by 2 sheet gives cells 0.25 wide and 0.5
        // tall.
        _dimensions.width = 1.0f / _sprite_data._rowcount;
        _dimensions.height = 1.0f / _sprite_data._columncount;

        switch (_sprite_data._direction)
        {
            case (playDirection.FORWARD):
                {
                    _dimensions.x = 0;
                    // Texture coordinates start at the bottom-left, so forward play starts at the
                    // top-left cell: y = 1 - 0.5 = 0.5 on the sheet above.
                    _dimensions.y = 1.0f - _dimensions.height;
                    break;
                }
            case (playDirection.BACKWARD):
                {
                    // Backward play starts at the bottom-right cell and runs toward the top-left.
                    _dimensions.x = 1.0f - _dimensions.width;
                    _dimensions.y = 0;
                    break;
                }
            default:
                {
                    _dimensions.x = 0;
                    _dimensions.y = 1.0f - _dimensions.height;
                    break;
                }
        };

        // Starts the delay clock, so the first timed step comes one play delay after this call.
        _previous_time = Time.time;
    }
    //set the sprite play state before exiting

    void checkplaystate()
    {
        // Runs once the rect has passed the last cell. PLAYONCE leaves it there, so later ticks
        // land here again; FRAME and PLAYLOOP move it back to the start cell; PLAYONCE_AND_STOP
        // switches to STOP, which UpdateSprite then skips.
        switch (_sprite_data._playtype)
        {
            case (playType.PLAYONCE):
                {
                    break;
                }
            case (playType.FRAME):
                {
                    _dimensions.x = 0;
                    _dimensions.y = 1.0f - _dimensions.height;
                    break;
                }
            case (playType.PLAYONCE_AND_STOP):
                {
                    _sprite_data._playtype = playType.STOP;
                    break;
                }
            case (playType.PLAYLOOP):
                {
                    switch (_sprite_data._direction)
                    {
                        case (playDirection.FORWARD):
                            {
                                _dimensions.x = 0;
                                _dimensions.y = 1.0f - _dimensions.height;
                                break;
                            }
                        case (playDirection.BACKWARD):
                            {
                                _dimensions.x = 1.0f - _dimensions.width;
                                _dimensions.y = 0;
                                break;
                            }
                    };
                    break;
                }
        };
    }
    public void UpdateSprite()
    {
        if (_sprite_data._playtype == playType.STOP)
        {
            return;
        }
        // FRAME ignores the play delay and places the rect at _frame on every call; a frame past
        // the sheet shows the first cell.
        if (_sprite_data._playtype == playType.FRAME)
        {

            if (_sprite_data._frame / _sprite_data._rowcount < _sprite_data._columncount)
            {
                // Integer division by the cells per row picks the row: frame 5 on a 4 by 4 sheet
                // gives 5/4 = 1, so y = 1 - 0.25 - 0.25 = 0.5.
                _dimensions.y = 1.0f - _dimensions.height - _dimensions.height * (_sprite_data._frame / _sprite_data._rowcount);
                // The remainder picks the column: frame 5 with four cells per row gives 5 % 4 = 1,
                // so x = 0.25.
                _dimensions.x = _dimensions.width * (_sprite_data._frame % _sprite_data._rowcount);
            }
            else
            {
                checkplaystate();
            }
        }
        else
        {
            // Moves at most one step per call, however long it has been: with a 0.1 delay and
            // frames 0.04 seconds apart, the rect moves on every third frame.
            if (Time.time - _previous_time > _sprite_data._playdelay)
            {
                _previous_time = Time.time;
                switch (_sprite_data._direction)
                {
                    case (playDirection.FORWARD):
                        {
                            // Moves right along the row up to the last column, then drops one row
                            // and returns to the left edge; on a 4 by 2 sheet, x runs 0, 0.25, 0.5
                            // and 0.75 along the top row, then along the bottom row.
                            if (_dimensions.x < 1.0f - _dimensions.width)
                            {
                                _dimensions.x += _dimensions.width;
                            }
                            else if (_dimensions.y >= _dimensions.height)
                            {
                                _dimensions.y -= _dimensions.height;
                                _dimensions.x = 0;
                            }
                            else
                            {
                                // The bottom-right cell has shown for one delay, and what happens
                                // next is left to checkplaystate.
                                checkplaystate();
                                _complete = true;
                            }
                            break;
                        }
                    case (playDirection.BACKWARD):
                        {

                            // Mirrors forward play: leftward along the row, then up one row to the
                            // right edge, ending on the top-left cell.
                            if (_dimensions.x > 0)
                            {
                                _dimensions.x -= _dimensions.width;
                            }
                            else if (_dimensions.y < 1.0f - _dimensions.height)
                            {
                                _dimensions.y += _dimensions.height;
                                _dimensions.x = 1.0f - _dimensions.width;
                            }
                            else
                            {
                                checkplaystate();
                                _complete = true;
                            }
                            break;
                        }
                };
            }
        }
    }
    /// <summary>
    /// Returns the rect as it stands; it changes only through Init, PlayAgain or UpdateSprite.
    /// </summary>
    public Rect DrawSprite()
    {
        return _dimensions;
    }

    /// <summary>
    /// Resets the rect and the completion flag from the stored settings without replacing them;
    /// _frame and the play type keep their current values, so a PLAYONCE_AND_STOP sprite that has
    /// become STOP stays stopped.
    /// </summary>
    public void PlayAgain()
    {
        _complete = false;
        _image = _sprite_data._spriteImage;
        _dimensions.width = 1.0f / _sprite_data._rowcount;
        _dimensions.height = 1.0f / _sprite_data._columncount;

        switch (_sprite_data._direction)
        {
            case (playDirection.FORWARD):
                {
                    _dimensions.x = 0;
                    _dimensions.y = 1.0f - _dimensions.height;
                    break;
                }
            case (playDirection.BACKWARD):
                {
                    _dimensions.x = 1.0f - _dimensions.width;
                    _dimensions.y = 0;
                    break;
                }
            default:
                {
                    _dimensions.x = 0;
                    _dimensions.y = 1.0f - _dimensions.height;
                    break;
                }
        };

        _previous_time = Time.time;
    }
}
