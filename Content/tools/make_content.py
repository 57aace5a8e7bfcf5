#!/usr/bin/env python3
"""Writes the game's placeholder content into Content/ (the folder above this one).

    python3 Content/tools/make_content.py [--fonts MGCB] [--ogg]

Always written, from the tables below: every texture (.xnb, one plain colour each; a sprite
sheet has one plain rectangle per frame), the six sheet plists in XML_Files/, the silent
sound effects and the two songs' .xnb in Sound/, and the Spine placeholder files in
animation/. --fonts MGCB also builds the three SpriteFonts from the machine's DejaVu fonts
with the given mgcb tool (dotnet-mgcb 3.8.3); --ogg also writes the songs' silent .ogg with
oggenc. Adding a sheet frame is one line in FRAMES; the plists and sheets follow from it.
"""
import colorsys, os, struct, subprocess, sys, tempfile, zlib

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))

# The six cube colours, in the order of the colour digits 1..6 and of GamePlay._blocks_color.
COLOURS = ["Purple", "Blue", "Green", "Yellow", "Red", "Orange"]
CUBE = [(140, 60, 200), (40, 100, 230), (40, 180, 60), (240, 210, 30), (220, 40, 40), (250, 140, 20)]

# Plain textures: asset name, width, height, colour (rrggbb; none: one picked from the name).
# The sizes are those the screens draw and hit-test them at, on the 480x800 canvas.
TEXTURES = """
blank 1 1 ffffff
logo 480 800
loading 200 50
mainPageBackGround 480 800
title 600 200
button_login2 160 50
button_logout2 160 50
MainPage/play1 200 80
MainPage/0 80 80
MainPage/1 80 80
MainPage/2 80 80
MainPage/3 80 80
MainPage/4 200 80
lock 80 80 808080
unlock 80 80
gamePage/star 100 100 ffd700
gamePage/star1 100 100 9a9a9a
gamePage/summary 400 460
LevelPage/TitleRibbons 400 80
LevelPage/button 76 55
LevelPage/0 300 80
LevelPage/1 80 80
LevelPage/2 120 120
LevelPage/3 300 100
LevelPage/4 90 90
LevelPage/5 94 94
LevelPage/6 98 98
LevelPage/7 94 94
LevelPage/8 90 90
LevelPage/9 60 70
LevelPage/10 50 50
LevelPage/11 100 100
LevelPage/12 64 64
LevelPage/14 100 100
gamePage/1 300 120
gamePage/2 135 50
gamePage/3 80 80 e0a040
gamePage/7 50 50
gamePage/9 50 50
gamePage/10 150 50
gamePage/14 80 80
gamePage/15 80 80
gamePage/16 80 80
gamePage/17 80 80
gamePage/18 80 80
gamePage/21 60 60 fff8c0
gamePage/28 360 380
gamePage/33 100 100
SpriteArray/6 250 60
SpriteArray/7 440 360
SpriteArray/16 160 60
SpriteArray/17 160 60
SpriteArray/20 440 600
SpriteArray/34 360 400
SpriteArray/38 110 110
SpriteArray/39 110 110
SpriteArray/40 110 110
"""
# Map strips fill the canvas width; indices with no known use get a 64x64 square.
MAPS = ["XML_Files/map_%d 480 480" % i for i in range(1, 9)]
DEFAULT = ["gamePage/%d 64 64" % i for i in range(34)] + ["SpriteArray/%d 64 64" % i for i in range(41)]

# Particle textures particle/0..50, 16x16, coloured as what they stand for (SuperNova_Particle_Effect):
# 0-5 cubes, 6 bubble, 7-8 chocolate and brick, 9 collect sparkle, 10 pig bank, 11-15 ice,
# 16 unknown, 17 fuse spark, 18-23 coloured bricks, 24 hat, 25-36 hat colour pairs,
# 37-40 chicken, 41-42 thief pig, 43-44 acorn, 45-47 unknown, 48-50 iron cage.
PARTICLE_COLOURS = (CUBE + [(170, 230, 255), (120, 70, 30), (150, 90, 50), (255, 220, 80), (255, 150, 190)]
    + [(200, 240, 255)] * 5 + [(200, 200, 200), (255, 160, 40)] + CUBE + [(90, 60, 160)]
    + [c for rgb in CUBE for c in (rgb, tuple(v + (255 - v) // 2 for v in rgb))]
    + [(255, 255, 255), (255, 230, 80), (220, 40, 40), (250, 170, 60), (255, 150, 190), (120, 120, 120)]
    + [(140, 90, 40), (110, 70, 30), (180, 180, 180), (180, 180, 180), (180, 180, 180)]
    + [(110, 110, 120)] * 3)

# Sprite sheets: plist in XML_Files/, size, and the textures that hold it (none: no frames yet).
SHEETS = {
    "_images.xml": (2048, 1024, ["LevelPage/13", "gamePage/13"]),
    "animation.xml": (1024, 1024, ["SpriteArray/22"]),
    "BigTNT.xml": (0, 0, []),
    "FrozenCoin.xml": (0, 0, []),
    "bubble_animation.xml": (256, 256, ["gamePage/effect"]),
    "numbers.xml": (512, 256, ["gamePage/22"]),
}

# Sheet frames: plist, name, width, height. {1-6} and {One,Two} expand the name; a frame whose
# name holds a colour word, or ends in a colour digit when marked c, takes that cube colour.
# Board pieces are 50x50 (a cell, drawn at scale 1); others are sized for the fixed scale their
# code draws them at, e.g. Wooden_Box at 0.5 fills a 2x2 block of cells.
FRAMES = """
_images.xml Rotor 100 100
_images.xml Bomb 100 100
_images.xml Collect_Color_Blast 100 100
_images.xml Move_Block{1-6} 50 50 c
_images.xml Rocket_Move_Block{1-6} 50 50 c
_images.xml Bomb_Move_Block{1-6} 50 50 c
_images.xml Color_Move_Block{1-6} 50 50 c
_images.xml Move_Block_Crystal{1-6} 50 50 c
_images.xml Move_Block_Bmb{1-6} 50 50 c
_images.xml Timer_Move_Block_Bmb{1-6} 50 50 c
_images.xml Move_Hat{1-6} 50 50 c
_images.xml Move_Jar{1-6} 50 50 c
_images.xml Fixed_Jar{1-6} 50 50 c
_images.xml Fixed_Cage_Block{1-6} 50 50 c
_images.xml Fixed_Brick_Block{1-6} 50 50 c
_images.xml Move_Color_Blast_{1-6} 50 50 c
_images.xml Fixed_Color_Blast_{1-6} 50 50 c
_images.xml Bowling_Pin{1-6} 36 60 c
_images.xml Bowling_Pin 36 60
_images.xml Colored_Bowling_Pin 36 60
_images.xml Move_Toy_{One,Two,Three,Four,Five} 50 50
_images.xml Fixed_Toy_{One,Two,Three,Four,Five} 50 50
_images.xml Move_{Vertical,Horizontal,Bomb,Cross}_Blast 50 50
_images.xml Fixed_{Vertical,Horizontal,Bomb}_Blast 50 50
_images.xml H_V_Blast 50 50
_images.xml Fixed_{Rotor,Rotor_Bubble,Igloo,Cage_Ice,Ice,Bowling,Stack,Ring,Metal,Gum} 50 50
_images.xml Fixed_Brick_Layer_{One,Two,Three,Four} 50 50
_images.xml Fixed_Brick 50 50
_images.xml Fixed_{Easter_Egg,Pig_Bank,Thief_Pig,Beach} 50 50
_images.xml Move_{Easter_Egg,Chocolate_Egg,Pig_Bank,Thief_Pig,Beach,Gum,Soap} 50 50
_images.xml Move_Ufo_{One,Two} 50 50
_images.xml Move_Pumpkin_{One,Two,Three} 50 50
_images.xml Move_{Duck,Duck_Yes,Cat,Cat_Close,Cat_Open,Fly,Fly_Lock,Shell,Crab,Ginger} 50 50
_images.xml Fixed_Coin_{One,Two,Three,Four} 50 50
_images.xml Fixed_Canon_{One,Two,Three} 50 50
_images.xml Fixed_Carton_{One,Two,Three,Four} 50 50
_images.xml Fixed_LaunchPad_{One,Two,Three} 50 50
_images.xml {Bubble,Box_Teddy,Hat,Cage,Jar,Colored_Brick,ButterFly,Ring} 50 50
_images.xml {Four,Five,Six}_Colored_Rotor 50 50
_images.xml Chicken 64 64
_images.xml Pearl 120 120
_images.xml Tube 100 100
_images.xml Toast 200 200
_images.xml Wooden_Box 200 200
_images.xml Wooden_Stand 30 160
_images.xml {Purple,Blue,Green,Yellow,Red,Orange}_Back 150 40
_images.xml {Purple,Blue,Green,Yellow,Red,Orange}_Front 150 20
_images.xml Ring_{Purple,Blue,Green,Yellow,Red,Orange} 150 40
_images.xml Bowling_Board 200 200
_images.xml Board_{Purple,Blue,Green,Yellow,Red,Orange} 154 154
_images.xml Fixed_Ring_{One,Two,Three} 154 154
_images.xml {Four,Five,Six}_Rotor 76 76
_images.xml {Four,Five,Six}_Rotor_{Purple,Blue,Green,Yellow,Red,Orange} 56 56
_images.xml LaunchPad_{0,2} 50 90
_images.xml LaunchPad_1 90 90
_images.xml LaunchPad_3 90 30
_images.xml Cannon_{1-4} 76 76
_images.xml Beach_Ball 50 50
_images.xml Carton_Back 94 94
_images.xml Carton_Mid 94 60
_images.xml Carton_Front 94 40
_images.xml Easter_Egg 20 26
_images.xml {ll,move_bomb_small}{1-6} 50 50
_images.xml {bubble,eggbreak1,eggbreak2}{1-5} 50 50
_images.xml color_effect{1-4} 20 20
animation.xml videonex{1-16} 200 140
bubble_animation.xml star{1-12} 50 50
numbers.xml {purple,blue,green,yellow,red,orange}{0-9} 32 44
"""

# The digit strip NumFont1: ScreenManager.Initialize cuts digit d at (x, 151, w, 43).
NUMFONT = (410, 194, [(0, 41), (388, 21), (220, 35), (355, 33), (149, 36), (322, 33), (113, 36), (289, 33), (255, 34), (77, 36)])

SOUNDS = ("click match bomb TNT star_earn TNTBig bat pet1 pet2 pet3 pet4 pet5 addmove rocket sound_tool_same "
          "booster_receive MagnetShoot Missle Missle1 CubeRemove BubbleCrush ring CollectJuice CollectJuice1 "
          "GenBomb win failed sound_star1 sound_star2 sound_star3").split()
SONGS = ["music", "bg"]

# Spine skeletons and their animations (name, seconds), in the index order of
# SkeletonData.Animations. Pets play these by name; tuto_bear plays index 4, panda and dog 1 and 2.
PET = [("idle", 1.0), ("walk", 0.8), ("lose", 1.2), ("idle00", 1.0), ("idle01", 1.0), ("happy", 0.7), ("tap", 0.5)]
SKELETONS = dict([(p + s, PET) for p in ("panda_ani", "lion_ani", "rabbit_ani", "soodal_ani") for s in ("", "2", "3")]
    + [(p, PET) for p in ("fox_ani", "deer_ani", "panda3")] + [
    ("tuto_bear", [("idle", 1.0), ("walk", 0.8), ("happy", 0.7), ("tap", 0.5), ("idle01", 1.0)]),
    ("panda", [("idle", 1.0), ("idle01", 1.0), ("tap", 0.5)]),
    ("dog", [("idle", 1.0), ("idle01", 1.0), ("tap", 0.5)]),
    ("lihe", [("idle", 1.0)]),
    ("lihe2", [("idle", 1.0)]),
    ("MissionComplete", [("animation", 1.5)]),
    ("ui_tuto_hand", [("tap", 1.0)]),
    ("ice_create", [("animation", 1.0)]),
    ("Hammer", [("animation", 0.8)]),
])

FONTS = [("game_font", "DejaVuSans-Bold", 32), ("bitmap", "DejaVuSansCondensed-Bold", 32), ("number", "DejaVuSans", 24)]


def expand(name):
    """Expands the first {a,b} or {1-6} group, recursively."""
    i = name.find("{")
    if i < 0:
        return [name]
    j = name.index("}", i)
    group = name[i + 1:j]
    if "-" in group and "," not in group:
        a, b = group.split("-")
        group = ",".join(str(k) for k in range(int(a), int(b) + 1))
    return [n for g in group.split(",") for n in expand(name[:i] + g + name[j + 1:])]


def auto_colour(name):
    h = zlib.crc32(name.encode())
    r, g, b = colorsys.hsv_to_rgb((h % 360) / 360, 0.45 + (h >> 9) % 40 / 100, 0.7 + (h >> 15) % 26 / 100)
    return (int(r * 255), int(g * 255), int(b * 255))


def frame_colour(name, by_digit):
    """A cube colour, shaded by the rest of the name so that kinds differ, or else a colour of its own."""
    base = None
    for k, word in enumerate(COLOURS):
        if word in name or (word.lower() in name and name[:len(word)] == word.lower()):
            base, rest = CUBE[k], name.replace(word, "").replace(word.lower(), "")
    if base is None and by_digit:
        base, rest = CUBE[int(name[-1]) - 1], name[:-1]
    if base is None:
        return auto_colour(name)
    rest = rest.rstrip("0123456789")
    t = 0 if rest in ("Move_Block", "") else ((zlib.crc32(rest.encode()) % 90) - 45) / 100
    return tuple(int(v + (255 - v) * t) if t > 0 else int(v * (1 + t)) for v in base)


def v7(n):
    out = bytearray()
    while n >= 0x80:
        out.append(n & 0x7F | 0x80)
        n >>= 7
    out.append(n)
    return bytes(out)


def string(s):
    s = s.encode()
    return v7(len(s)) + s


def lz4(src):
    """One LZ4 block (what MonoGame reads from an .xnb with flag 0x40)."""
    n, out, anchor, i, table = len(src), bytearray(), 0, 0, {}

    def length(v):
        while v >= 255:
            out.append(255)
            v -= 255
        out.append(v)

    while i < n - 12:
        key = src[i:i + 4]
        j = table.get(key)
        table[key] = i
        if j is None or i - j > 65535:
            i += 1
            continue
        m, end = 4, n - 5
        while i + m + 256 <= end and src[j + m:j + m + 256] == src[i + m:i + m + 256]:
            m += 256
        while i + m < end and src[j + m] == src[i + m]:
            m += 1
        lit = i - anchor
        out.append(min(lit, 15) << 4 | min(m - 4, 15))
        if lit >= 15:
            length(lit - 15)
        out += src[anchor:i] + struct.pack("<H", i - j)
        if m - 4 >= 15:
            length(m - 19)
        i = anchor = i + m
    lit = n - anchor
    out.append(min(lit, 15) << 4)
    if lit >= 15:
        length(lit - 15)
    out += src[anchor:]
    return bytes(out)


def write_xnb(asset, readers, body):
    data = v7(len(readers)) + b"".join(string(r) + struct.pack("<i", 0) for r in readers) + v7(0) + body
    packed = lz4(data)
    path = os.path.join(ROOT, asset + ".xnb")
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(b"XNBd\x05\x40" + struct.pack("<II", 14 + len(packed), len(data)) + packed)


def write_texture(asset, w, h, rects, fill=(0, 0, 0, 0)):
    """A Color texture of w x h filled with fill, with each (x, y, w, h, rgb) rectangle painted on."""
    pixels = bytearray(bytes(fill) * (w * h))
    for x, y, rw, rh, rgb in rects:
        row = bytes(rgb + (255,)) * rw
        for yy in range(y, y + rh):
            pixels[(yy * w + x) * 4:(yy * w + x + rw) * 4] = row
    body = v7(1) + struct.pack("<iIIII", 0, w, h, 1, len(pixels)) + pixels
    write_xnb(asset, ["Microsoft.Xna.Framework.Content.Texture2DReader"], body)


def write_text(rel, text):
    path = os.path.join(ROOT, rel)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "w", newline="\n") as f:
        f.write(text)


def pack(frames, w, h):
    """Shelf packing, tallest first, with a 2-pixel gap so linear filtering does not bleed."""
    placed, x, y, shelf = {}, 0, 0, 0
    for name, fw, fh in sorted(frames, key=lambda f: (-f[2], -f[1], f[0])):
        if x + fw > w:
            x, y, shelf = 0, y + shelf + 2, 0
        if y + fh > h:
            sys.exit("sheet too small for " + name)
        placed[name] = (x, y, fw, fh)
        x, shelf = x + fw + 2, max(shelf, fh)
    return placed


def sheets():
    by_sheet = {p: [] for p in SHEETS}
    seen = set()
    for line in FRAMES.strip().splitlines():
        plist, name, w, h, *flag = line.split()
        for n in expand(name):
            if n in seen:
                sys.exit("duplicate frame " + n)
            seen.add(n)
            by_sheet[plist].append((n, int(w), int(h), frame_colour(n, flag == ["c"])))
    for plist, (w, h, textures) in SHEETS.items():
        frames = by_sheet[plist]
        placed = pack([f[:3] for f in frames], w, h)
        entries = "".join("<key>%s.png</key><dict><key>frame</key><string>{{%d,%d},{%d,%d}}</string>"
                          "<key>rotated</key><false/></dict>\n" % ((n,) + placed[n]) for n, _, _, _ in frames)
        write_text("XML_Files/" + plist, '<?xml version="1.0" encoding="UTF-8"?>\n<plist version="1.0"><dict>'
                   "<key>frames</key><dict>\n%s</dict></dict></plist>\n" % entries)
        for t in textures:
            write_texture(t, w, h, [placed[n] + (c,) for n, _, _, c in frames])


def textures():
    table = {}
    for line in DEFAULT + MAPS + TEXTURES.strip().splitlines():
        name, w, h, *rgb = line.split()
        table[name] = (int(w), int(h), tuple(bytes.fromhex(rgb[0])) if rgb else auto_colour(name))
    for sheet in SHEETS.values():
        for t in sheet[2]:
            table.pop(t, None)
    for name, (w, h, rgb) in table.items():
        write_texture(name, w, h, [], rgb + (255,))
    for i, rgb in enumerate(PARTICLE_COLOURS):
        write_texture("particle/%d" % i, 16, 16, [], rgb + (255,))
    w, h, digits = NUMFONT
    write_texture("NumFont1", w, h, [(x, 151, dw, 43, auto_colour("digit%d" % d)) for d, (x, dw) in enumerate(digits)])


def sounds():
    rate, samples = 22050, 2205
    fmt = struct.pack("<HHIIHHH", 1, 1, rate, rate * 2, 2, 16, 0)
    body = v7(1) + struct.pack("<I", len(fmt)) + fmt + struct.pack("<I", samples * 2) + bytes(samples * 2)
    body += struct.pack("<iii", 0, samples, samples * 1000 // rate)
    for s in SOUNDS:
        write_xnb("Sound/" + s, ["Microsoft.Xna.Framework.Content.SoundEffectReader"], body)
    for s in SONGS:
        body = v7(1) + string(s + ".ogg") + v7(2) + struct.pack("<i", 1000)
        write_xnb("Sound/" + s, ["Microsoft.Xna.Framework.Content.SongReader",
                                 "Microsoft.Xna.Framework.Content.Int32Reader"], body)


def songs_ogg():
    with tempfile.TemporaryDirectory() as tmp:
        wav = os.path.join(tmp, "silence.wav")
        with open(wav, "wb") as f:
            data = bytes(44100 * 2)
            f.write(b"RIFF" + struct.pack("<I", 36 + len(data)) + b"WAVEfmt " + struct.pack("<IHHIIHH", 16, 1, 1, 44100, 88200, 2, 16)
                    + b"data" + struct.pack("<I", len(data)) + data)
        for s in SONGS:
            subprocess.run(["oggenc", "-Q", "-s", "1", "-o", os.path.join(ROOT, "Sound", s + ".ogg"), wav], check=True)


def spine():
    for name, anims in SKELETONS.items():
        write_text("animation/%s.atlas" % name, name + "\n")
        write_text("animation/%s.json" % name, '{"animations":[%s]}\n' % ",".join(
            '{"name":"%s","duration":%s}' % a for a in anims))
    write_text("animation/skeletons.txt", "".join(n + "\n" for n in SKELETONS))


def fonts(mgcb):
    with tempfile.TemporaryDirectory() as tmp:
        lines = ["/outputDir:" + ROOT, "/intermediateDir:" + os.path.join(tmp, "obj"), "/platform:DesktopGL", "/compress:True"]
        for asset, face, size in FONTS:
            with open(os.path.join(tmp, asset + ".spritefont"), "w") as f:
                f.write('<?xml version="1.0" encoding="utf-8"?>\n<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">'
                        '<Asset Type="Graphics:FontDescription"><FontName>/usr/share/fonts/truetype/dejavu/%s.ttf</FontName>'
                        '<Size>%d</Size><Spacing>0</Spacing><UseKerning>true</UseKerning><Style>Regular</Style><CharacterRegions>'
                        '<CharacterRegion><Start>&#32;</Start><End>&#126;</End></CharacterRegion></CharacterRegions></Asset></XnaContent>\n' % (face, size))
            lines += ["/importer:FontDescriptionImporter", "/processor:FontDescriptionProcessor", "/build:" + asset + ".spritefont"]
        with open(os.path.join(tmp, "fonts.mgcb"), "w") as f:
            f.write("\n".join(lines) + "\n")
        subprocess.run([mgcb, "/@:fonts.mgcb"], cwd=tmp, check=True)


if __name__ == "__main__":
    textures()
    sheets()
    sounds()
    spine()
    if "--ogg" in sys.argv:
        songs_ogg()
    if "--fonts" in sys.argv:
        fonts(sys.argv[sys.argv.index("--fonts") + 1])
