import os

import pytest

CV = os.path.join(os.path.dirname(__file__), "..", "src", "CV")


def register(browser, uid, password):
    browser.open("/Registration.aspx?uid=%s&pass=%s" % (uid, password))
    return browser.open("/JobConformation.aspx")


def logins(db, uid):
    return db.execute("select TotalLogin, LastLoginTime from JobLogin where ID=?", (uid,)).fetchone()


def test_confirmation_shows_id_and_password(browser):
    page = register(browser, "JS0001", "secret")
    assert page.status_code == 200
    assert "Registration Successfull" in page.text
    assert '<span id="lbluid">JS0001</span>' in page.text
    assert '<span id="lblpass">secret</span>' in page.text


def test_cv_upload_is_saved_and_recorded_once(browser, db):
    db.execute("update JobMaster set candidatecv='No CV Uploaded' where ID='JS0001'")
    register(browser, "JS0001", "secret")
    page = browser.click("ImageButton2", {"FileUpload1": ("cv.pdf", b"%PDF-1.4 cv", "application/pdf")})
    assert "Your CV Uploaded Successfully" in page.text
    with open(os.path.join(CV, "JS0001cv.pdf"), "rb") as f:
        assert f.read() == b"%PDF-1.4 cv"
    assert db.execute("select candidatecv from JobMaster where ID='JS0001'").fetchone() == ("CV\\JS0001cv.pdf",)
    page = browser.click("ImageButton2", {"FileUpload1": ("other.pdf", b"%PDF-1.4 other", "application/pdf")})
    assert "You Have Already A CV Uploaded" in page.text
    assert not os.path.exists(os.path.join(CV, "JS0001other.pdf"))


def test_confirmation_without_session_still_opens(browser):
    assert browser.open("/JobConformation.aspx").status_code == 200


@pytest.mark.parametrize("name, message", [("", "Please Click On The Browse Button Then Upload"),
                                           ("cv.aspx", "Please Upload Your CV As A .pdf Or .doc File")],
                         ids=["no file", "other type"])
def test_upload_refused(browser, name, message):
    register(browser, "JS0001", "secret")
    assert message in browser.click("ImageButton2", {"FileUpload1": (name, b"cv", "text/plain")}).text
    assert not os.path.exists(os.path.join(CV, "JS0001" + name))


def test_go_to_account_signs_in(browser, db):
    before = logins(db, "JS0001")
    register(browser, "JS0001", "secret")
    page = browser.click("ImageButton")
    assert page.status_code == 302 and page.headers["Location"].endswith("/SeekerAccount.aspx")
    total, last = logins(db, "JS0001")
    assert total == before[0] + 1 and last > before[1]


@pytest.mark.parametrize("uid, password", [("JS0002", "secret"), ("JS0001", "wrong")], ids=["locked", "wrong password"])
def test_go_to_account_refused(browser, db, uid, password):
    before = logins(db, uid)
    register(browser, uid, password)
    page = browser.click("ImageButton")
    assert page.status_code == 200
    assert logins(db, uid) == before
